/*
 * Holds the shop's item entries as a ScriptableObject loaded from Resources on first access, and
 * lets remote settings replace the whole list. Each entry is parsed from, or written to, a
 * pipe-separated line of type, required rating, sub type, name and price. Icons are not sent and
 * are copied from the entry at the same index of the current list. Lookups match an entry to an
 * RPG object by item type and appearance.
 */
using DZ_RPG_Engine;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemManagerAsset : ScriptableObject
{
    private static ItemManagerAsset _instance;

    [SerializeField]
    private Items[] _items = new Items[0];

    public static ItemManagerAsset Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = Resources.Load<ItemManagerAsset>("ItemManagerAsset");
                RemoteSettings.Updated += HandleRemoteUpdate;
                HandleRemoteUpdate();

                // HandleRemoteUpdate has already run and may have set _instance, so an empty asset
                // is made only when neither the load nor remote settings gave one.
                if (_instance == null) _instance = CreateInstance<ItemManagerAsset>();
            }

            return _instance;
        }
    }

    private static void HandleRemoteUpdate()
    {
        int remoteVersion = RemoteSettings.GetInt("remoteSettingsVersion", int.MaxValue);
        // A missing version key returns int.MaxValue, so remote items apply only when the key
        // exists with a value of 1 or less.
        if (remoteVersion > 1) return;

        if (!RemoteSettings.HasKey("itemCount")) return;
        int count = RemoteSettings.GetInt("itemCount", 0);

        ItemManagerAsset updated = ScriptableObject.CreateInstance<ItemManagerAsset>();
        updated._items = new Items[count];
        for (int i = 0; i < count; i++)
        {
            string serialized = RemoteSettings.GetString("item" + i);
            // Icons are paired by position: reordering the remote list moves icons to other
            // entries, and indexes past the old list get none.
            Sprite icon = _instance != null && i < _instance._items.Length ? _instance._items[i].Icon : null;
            updated._items[i] = new Items(serialized, icon);
        }
        _instance = updated;
    }

    public Items[] AllItems
    {
        get { return _items; }
    }

    [Serializable]
    public struct Items
    {
        [SerializeField]
        private ItemType _itemInnerType;

        [SerializeField]
        private int _requiredRating;

        [SerializeField]
        private int _subType;

        [SerializeField]
        private string _itemName;

        [SerializeField]
        private int _price;

        [SerializeField]
        private Sprite _icon;

        public Items(string serialized, Sprite icon)
        {
            // Expects five fields. E.g. "2|1|5|name|300" gives type value 2, rating 1, sub type 5
            // and price 300. A name containing '|' shifts the fields, and too few or non-numeric
            // fields throw.
            string[] data = serialized.Split('|');
            _itemInnerType = (ItemType)int.Parse(data[0]);
            _requiredRating = int.Parse(data[1]);
            _subType = int.Parse(data[2]);
            _itemName = data[3];
            _price = int.Parse(data[4]);
            _icon = icon;
        }

        public string Serialize()
        {
            return "" + (int)_itemInnerType + "|" + _requiredRating + "|" + _subType + "|" + _itemName + "|" + _price;
        }

        #region Properties

        public ItemType ItemInnerType
        {
            get { return _itemInnerType; }
        }

        public int RequiredRating
        {
            get { return _requiredRating; }
        }

        public int SubType
        {
            get { return _subType; }
        }

        public string ItemName
        {
            get { return _itemName; }
        }

        public int Price
        {
            get { return _price; }
        }

        public Sprite Icon
        {
            get { return _icon; }
        }

        #endregion Properties
    }

    public List<Items> GetAllItemsWithType(ItemType itemType)
    {
        List<Items> itemsBatch = new List<Items>();

        foreach (Items item in _items)
            if (item.ItemInnerType == itemType)
                itemsBatch.Add(item);

        return itemsBatch;
    }

    public Items GetItem(RPGGameObject rpgGameObject)
    {
        foreach (Items item in _items)
            if (item.ItemInnerType == rpgGameObject.ConvertToItemType() && item.SubType == rpgGameObject.Appearance)
                return item;

        // With no match the first entry is returned; on an empty list this throws.
        return _items[0];
    }

    public List<Items> GetPurchasedItemsWithType(ItemType itemType)
    {
        List<Items> itemsBatch = new List<Items>();

        RPGGameObject[] gameObjects = GameData.GetGameData().GetPurchasedItems();

        foreach (RPGGameObject rpgGameObject in gameObjects)
        {
            Items item = GetItem(rpgGameObject);
            // The match is checked again so that the first-entry fallback of GetItem is not
            // counted as owned.
            if (item.ItemInnerType == itemType && item.ItemInnerType == rpgGameObject.ConvertToItemType() && item.SubType == rpgGameObject.Appearance)
                itemsBatch.Add(item);
        }

        return itemsBatch;
    }
}
