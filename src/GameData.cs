/*
 * Holds the player's save as one shared object. GetGameData builds it through ReadSave on the
 * first call and returns the same object until Unload. ReadSave parses a JSON string from
 * PlayerPrefs into gold, progress, the main character's maximum stats, bought items as type and
 * look pairs, and carried items as slot, type and look triples. Save writes the same shape back.
 * Setting gold or progress raises its event, but ReadSave fills the fields directly, so loading
 * raises no events.
 */
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;
using DZ_RPG_Engine;
using UnityEngine;

/// <summary>
/// The player's save: gold, story progress, the main character and the items bought. Read from
/// PlayerPrefs once and kept; changes stay in memory until Save.
/// </summary>
public class GameData
{
    /// <summary>
    /// ReadSave and Save must use the same PlayerPrefs key.
    /// </summary>
    private const string SaveKey = "GameData";

    private static GameData _gameData;

    public static event Action<int> OnGoldChanged;
    public static event Action<int> OnRaitingChanged;

    private int _currentGold;
    private int _currentProgress;
    private HumanCharacter _mainCharacter;
    private List<RPGGameObject> _purchasedItems = new List<RPGGameObject>();

    public static GameData GetGameData()
    {
        if (_gameData == null)
        {
            _gameData = ReadSave();
        }
        return _gameData;
    }

    /// <summary>
    /// Drops the kept data, so the next GetGameData reads the save again.
    /// </summary>
    public static void Unload()
    {
        _gameData = null;
    }

    /// <summary>
    /// The data as last saved, not kept; a new game when nothing is saved.
    /// </summary>
    public static GameData ReadSave()
    {
        GameData data = new GameData();
        // The character always starts with 10 maximum health; a save overwrites it below.
        data._mainCharacter = new HumanCharacter(Vector3.zero, Quaternion.identity, 10, 80f);
        data._mainCharacter.ControlledByPlayer = true;

        string saved = PlayerPrefs.GetString(SaveKey);
        // GetString returns an empty string for a missing key. A new game then buys and wears the
        // first one-handed weapon and the first cloth; indices 0 and 1 hold them because the list
        // starts empty and they are added in that order.
        if (saved == string.Empty)
        {
            data.AddPurchasedItem(RPGObjectsAsset.Instance.GetWeapon(0, WeaponType.One_Handed));
            data.AddPurchasedItem(RPGObjectsAsset.Instance.GetCloth(0));
            data._mainCharacter.ClosedOnHuman.TryCarryObject(CarringType.RIGHT_HAND, data._purchasedItems[0]);
            data._mainCharacter.ClosedOnHuman.TryCarryObject(CarringType.CLOTHES, data._purchasedItems[1]);
            return data;
        }

        JsonNode save = JsonNode.Parse(saved);
        data._currentGold = (int) save["gold"];
        data._currentProgress = (int) save["progress"];
        data._mainCharacter.MaxHealth = (float) save["health"];
        data._mainCharacter.MaxSterngth = (float) save["strength"];
        data._mainCharacter.MaxEndurence = (float) save["endurance"];
        // Current health and endurance are not saved, so a loaded character starts full.
        data._mainCharacter.CurrentHealth = data._mainCharacter.MaxHealth;
        data._mainCharacter.CurrentEndurence = data._mainCharacter.MaxEndurence;

        foreach (JsonNode item in save["items"].AsArray())
        {
            // Each entry is [type number, appearance], and the stats come back from the asset by
            // that look.
            data.AddPurchasedItem(CreateItem((ItemType) (int) item[0], (int) item[1]));
        }

        // A carried item is the bought object of the same kind and look when there is one.
        foreach (JsonNode carred in save["carried"].AsArray())
        {
            ItemType type = (ItemType) (int) carred[1];
            int appearance = (int) carred[2];
            // Reusing the bought object keeps the worn item and the owned item as one object. For
            // example, a carried entry [0, t, 3] takes the bought item of type t with look 3 and
            // puts it in slot 0, which is CLOTHES.
            RPGGameObject obj = data._purchasedItems.Find(i => i.ConvertToItemType() == type && i.Appearance == appearance);
            // Without a match, a new object is made from the asset. If the slot doesn't take its
            // kind, TryCarryObject returns false and the entry is dropped.
            data._mainCharacter.ClosedOnHuman.TryCarryObject((CarringType) (int) carred[0], obj ?? CreateItem(type, appearance));
        }
        return data;
    }

    /// <summary>
    /// Any type other than oneHand, twoHand and shield becomes a cloth.
    /// </summary>
    private static RPGGameObject CreateItem(ItemType type, int appearance)
    {
        switch (type)
        {
            case ItemType.oneHand:
                return RPGObjectsAsset.Instance.GetWeapon(appearance, WeaponType.One_Handed);
            case ItemType.twoHand:
                return RPGObjectsAsset.Instance.GetWeapon(appearance, WeaponType.Two_Handed);
            case ItemType.shield:
                return RPGObjectsAsset.Instance.GetWeapon(appearance, WeaponType.Shield);
            default:
                return RPGObjectsAsset.Instance.GetCloth(appearance);
        }
    }

    public void Save()
    {
        JsonArray items = new JsonArray();
        foreach (RPGGameObject item in _purchasedItems)
        {
            items.Add(new JsonArray((int) item.ConvertToItemType(), item.Appearance));
        }

        JsonArray carried = new JsonArray();
        foreach (CarredObject carred in _mainCharacter.ClosedOnHuman.AllCarringObjects)
        {
            RPGGameObject obj = carred.CarredRPGGameObject;
            // Slots and types are stored as enum numbers, so reordering CarringType or ItemType
            // changes what existing saves mean.
            carried.Add(new JsonArray((int) carred.Slot, (int) obj.ConvertToItemType(), obj.Appearance));
        }

        JsonObject save = new JsonObject();
        save["gold"] = _currentGold;
        save["progress"] = _currentProgress;
        // Only the maxima are written; ReadSave refills the current values from them.
        save["health"] = _mainCharacter.MaxHealth;
        save["strength"] = _mainCharacter.MaxSterngth;
        save["endurance"] = _mainCharacter.MaxEndurence;
        save["items"] = items;
        save["carried"] = carried;
        PlayerPrefs.SetString(SaveKey, save.ToJsonString());
    }

    public int CurrentGold
    {
        get { return _currentGold; }
        set
        {
            // The event fires on every set, even when the value is unchanged.
            _currentGold = value;
            if (OnGoldChanged != null)
                OnGoldChanged(value);
        }
    }

    /// <summary>
    /// The last story stage won.
    /// </summary>
    public int CurrentProgress
    {
        get { return _currentProgress; }
        set
        {
            _currentProgress = value;
            if (OnRaitingChanged != null)
                OnRaitingChanged(value);
        }
    }

    public HumanCharacter MainCharacter
    {
        get { return _mainCharacter; }
    }

    public RPGGameObject[] GetPurchasedItems()
    {
        // The array is a copy, so changing it leaves the bought list untouched.
        return _purchasedItems.ToArray();
    }

    public void AddPurchasedItem(RPGGameObject item)
    {
        // Contains compares references, since RPGGameObject doesn't override Equals. Two separate
        // objects with the same look are therefore both kept.
        if (!_purchasedItems.Contains(item))
            _purchasedItems.Add(item);
    }
}
