using AdapterRPGtoTPC;
using DZ_RPG_Engine;
using UnityEngine;

/// <summary>
/// Dresses the main character in the menus and shows it there. Changes are a preview until Save;
/// Unload drops them.
/// </summary>
public static class StaticCharacterCustomizator
{
    private static GameObject _shownCharacter;

    public static void Unload()
    {
        GameData.Unload();
    }

    public static void Save()
    {
        GameData.GetGameData().Save();
    }

    /// <summary>
    /// Puts the item on the main character in the slot its kind takes.
    /// </summary>
    public static void ClothObject(RPGGameObject item)
    {
        CarringSlots slots = GameData.GetGameData().MainCharacter.ClosedOnHuman;
        Weapon weapon = item as Weapon;
        if (weapon == null)
        {
            slots.TryCarryObject(CarringType.CLOTHES, item);
            return;
        }

        switch (weapon.Weapon_Type)
        {
            case WeaponType.One_Handed:
                slots.TryCarryObject(CarringType.RIGHT_HAND, item);
                break;
            case WeaponType.Two_Handed:
                slots.TryCarryObject(CarringType.TWO_HANDS, item);
                break;
            case WeaponType.Shield:
                slots.TryCarryObject(CarringType.LEFT_HAND, item);
                break;
        }
    }

    /// <summary>
    /// What the main character holds in the slot, null when it is empty.
    /// </summary>
    public static RPGGameObject HasObjectIn(CarringType slot)
    {
        return GameData.GetGameData().MainCharacter.ClosedOnHuman.ObjectIn(slot);
    }

    /// <summary>
    /// Shows the main character's body at the point, in place of the one shown before.
    /// </summary>
    public static void LoadCharOnScene(Vector3 position, Quaternion rotation)
    {
        if (_shownCharacter != null)
            Object.Destroy(_shownCharacter);

        HumanCharacter character = GameData.GetGameData().MainCharacter;
        character.Position = position;
        character.Orientation = rotation;
        _shownCharacter = SpawnerRPGObjects.Spawn(character).ObjTransform.parent.gameObject;
    }
}
