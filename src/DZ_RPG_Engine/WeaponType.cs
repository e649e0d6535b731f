/*
 * Names the three weapon kinds, each with its own list.
 */
namespace DZ_RPG_Engine
{
    public enum WeaponType
    {
        One_Handed,
        Two_Handed,
        Shield
    }
}
