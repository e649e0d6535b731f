namespace DZ_RPG_Engine
{
    /// <summary>
    /// The slots a human carries objects in. TWO_HANDS is the back holder of a two-handed weapon.
    /// </summary>
    public enum CarringType
    {
        CLOTHES,
        RIGHT_HAND,
        LEFT_HAND,
        TWO_HANDS
    }
}
