/// <summary>
/// Panel modes, numbered 0 to 2 in declared order by default.
/// </summary>
public enum ItemCardPanelManagerStates
{
    All,
    Store,
    Equip
}
