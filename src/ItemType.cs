/// <summary>
/// Kind of an armory item. The catalogue stores it as a number, so the order is fixed.
/// </summary>
public enum ItemType
{
    oneHand,
    twoHand,
    shield,
    armor
}
