/*
 * Maps an RPG object to the shop's item category: weapons go by their weapon type, and any other
 * object, including a weapon of any other type, counts as armor.
 */
using DZ_RPG_Engine;

public static class ExtensionItemType
{
    public static ItemType ConvertToItemType(this RPGGameObject convert)
    {
        if (convert is Weapon)
        {
            Weapon weapon = convert as Weapon;

            switch (weapon.Weapon_Type)
            {
                case WeaponType.One_Handed:
                    return ItemType.oneHand;

                case WeaponType.Two_Handed:
                    return ItemType.twoHand;

                case WeaponType.Shield:
                    return ItemType.shield;
            }
        }

        return ItemType.armor;
    }
}
