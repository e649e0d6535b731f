/*
 * Holds the list of item entries for one armory tab and pages one ItemCardBase through it.
 * LoadingCards builds the list for the current state: All, Store without owned entries, or Equip
 * with only owned ones. It then opens at the last entry of the leading run the player's arena
 * already unlocks. _listCount is the shown index; ChangeCard moves it and toggles the arrow
 * buttons. OnAll, OnStore and OnEquip raise their event, store the state, and ask ArmoryManager to
 * apply its current state again.
 */
using System.Collections.Generic;
using BattleGenerator;
using DZ_RPG_Engine;
using UnityEngine;

public class ItemCardPanelManager : MonoBehaviour
{
    [SerializeField]
    private GameObject _previousButton, _nextButton;

    [SerializeField]
    private ItemCardBase _cardInfo;

    [SerializeField]
    private ArmoryManager _armoryManager;

    /// <summary>
    /// Index of the shown card. LoadingCards and OnUpdateStore set it one step off the target,
    /// because ChangeCard moves it before use.
    /// </summary>
    private int _listCount;
    private ItemCardPanelManagerStates _itemCardPanelManagerState;

    public delegate void OnAllDelegate();
    public delegate void OnStoreDelegate();
    public delegate void OnEquipDelegate();

    public event OnAllDelegate OnAllEvent;
    public event OnStoreDelegate OnStoreEvent;
    public event OnEquipDelegate OnEquipEvent;

    public static ItemCardPanelManager Instance;

    private List<ItemManagerAsset.Items> _itemsList;

    public ItemCardPanelManagerStates ItemCardPanelManagerState
    {
        get { return _itemCardPanelManagerState; }
        set { _itemCardPanelManagerState = value; }
    }

    private void Awake()
    {
        _itemsList = new List<ItemManagerAsset.Items>();
        _listCount = 1;
        Instance = this;
    }

    private void OnEnable()
    {
        // While the panel is enabled, the start of an in-app flow unloads GameData and its end
        // redraws the current card.
        InAppsManager.OnStartManager += Unload;
        InAppsManager.OnEndManager += OnUpdateStore;
    }

    private void OnDisable()
    {
        InAppsManager.OnStartManager -= Unload;
        InAppsManager.OnEndManager -= OnUpdateStore;
        // Leaving the panel clears the gold shortfall a card may have set.
        InAppsManager.difficitGold = 0;
    }

    private void Unload()
    {
        GameData.Unload();
    }

    /// <summary>
    /// вызывается, когда проходит покупка
    /// </summary>
    public void OnUpdateStore()
    {
        // One step down here and one up in ChangeCard, so the same index is drawn again with fresh
        // data.
        _listCount--;
        ChangeCard(false);
    }

    public void LoadingCards(ItemType itemType)
    {
        _itemsList.Clear();
        StaticCharacterCustomizator.Unload(); 

        switch (_itemCardPanelManagerState)
        {
            case ItemCardPanelManagerStates.All:
                _itemsList = ItemManagerAsset.Instance.GetAllItemsWithType(itemType);
                break;

            case ItemCardPanelManagerStates.Store:
                _itemsList = ItemManagerAsset.Instance.GetAllItemsWithType(itemType);
                List<ItemManagerAsset.Items> list = ItemManagerAsset.Instance.GetPurchasedItemsWithType(itemType);

                // Removes entries equal to an owned one; equality on the struct compares its
                // fields. The i-- keeps the next entry from being skipped after a removal.
                for (int i = 0; i < _itemsList.Count; i++)
                {
                    ItemManagerAsset.Items item = _itemsList[i];

                    foreach	(ItemManagerAsset.Items other in list)
                    {
                        if (object.Equals(other, item))
                        {
                            _itemsList.Remove(item);
                            i--;
                            break;
                        }
                    }
                }

                break;

            case ItemCardPanelManagerStates.Equip:
                _itemsList = ItemManagerAsset.Instance.GetPurchasedItemsWithType(itemType);
                break;
        }

        _listCount = 0;
        int playerArenaNum = TournamentAdapterStatic.GetCurrentBattle(0).ArenaNum;

        // Counts the leading entries the arena number meets. With ratings 1, 1, 2, 3 and arena 1
        // this stops at 2, and ChangeCard(true) then shows index 1. A list that is empty or starts
        // locked gives 1, which becomes 0.
        while (_listCount < _itemsList.Count && _itemsList[_listCount].RequiredRating <= playerArenaNum)
            _listCount++;

        if (_listCount < 1)
            _listCount = 1;

        ChangeCard(true);
    }

    /// <summary>
    /// при грузе true, при повышении карточки false,
    /// при понижении карточки true
    /// </summary>
    public void ChangeCard(bool previous)
    {
        if (previous) _listCount--;
        else _listCount++;

        _previousButton.SetActive(_listCount > 0);
        // Next shows only while a later entry exists: with 4 entries it is hidden at index 3.
        _nextButton.SetActive(_listCount < _itemsList.Count - 1);

        // An empty list shows the not-found card and leaves the index unused.
        if (_itemsList.Count <= 0)
            _cardInfo.CardNotFoundInfo();
        else
            _cardInfo.CardConfiguration(_itemsList[_listCount]);
    }

    public void OnAll()
    {
        if (OnAllEvent != null)
            OnAllEvent();

        ChangeArmoryState(ItemCardPanelManagerStates.All);
    }

    public void OnStore()
    {
        if (OnStoreEvent != null)
            OnStoreEvent();

        ChangeArmoryState(ItemCardPanelManagerStates.Store);
    }

    public void OnEquip()
    {
        if (OnEquipEvent != null)
            OnEquipEvent();

        ChangeArmoryState(ItemCardPanelManagerStates.Equip);
    }

    private void ChangeArmoryState(ItemCardPanelManagerStates itemCardPanelManagerState)
    {
        switch (itemCardPanelManagerState)
        {
            case ItemCardPanelManagerStates.All:
                _itemCardPanelManagerState = ItemCardPanelManagerStates.All;
                break;

            case ItemCardPanelManagerStates.Store:
                _itemCardPanelManagerState = ItemCardPanelManagerStates.Store;
                break;

            case ItemCardPanelManagerStates.Equip:
                _itemCardPanelManagerState = ItemCardPanelManagerStates.Equip;
                break;
        }

        // The events have already fired; this panel's state is stored, and then the armory manager
        // is handed its own current state.
        _armoryManager.ChangeArmoryState(_armoryManager.ArmoryCurrentState);
    }
}
