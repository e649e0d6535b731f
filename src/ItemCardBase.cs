/*
 * Drives one shop card. CardConfiguration takes an item entry, finds the owned object matching it
 * or a template for it, and shows one of four layouts: owned and worn, owned but not worn, locked
 * by arena, or for sale. A for-sale card shows either a buy button, which opens a confirmation
 * panel ending in Purchase, or, when gold is short, an in-app button and a rewarded-ad button
 * whose reward tops gold up to the price and then buys. Purchase and EquipedCheck write through
 * StaticCharacterCustomizator and GameData, and call Save after their changes. The private fields
 * hold the last configured card, so every handler acts on the item passed to the latest
 * CardConfiguration call.
 */
using BattleGenerator;
using DZ_RPG_Engine;
using UnityEngine;
using UnityEngine.UI;

public class ItemCardBase : MonoBehaviour
{
    [SerializeField]
    private GameObject _silverArenaIcon, _goldArenaIcon, _lockItem, _rewardButton;

    [SerializeField]
    private Text _itemName, _itemPrice;

    [SerializeField]
    private GameObject _goldIcon;

    [SerializeField]
    private Button _buyButton, _inAppButton;

    [SerializeField]
    private Text _buttonText, _cardStateInfoText, _boughtText, _notFoundInfoText;

    [SerializeField]
    private Image _weaponIcon;

    /// <summary>
    /// Entry last passed to CardConfiguration; the name, price and arena rule all come from it.
    /// </summary>
    private ItemManagerAsset.Items _thisCardItem;
    /// <summary>
    /// Set by LoaderOfType: _purchased when an owned object matches the entry, and _equipped when
    /// the chosen object is carried by the main character.
    /// </summary>
    private bool _purchased;
    private bool _equipped;
    /// <summary>
    /// The owned object that matches the card, or a template from RPGObjectsAsset when none is
    /// owned; Purchase records this object and EquipedCheck puts it on.
    /// </summary>
    private RPGGameObject _itemForEquip;
    private int _price;
    /// <summary>
    /// Gold still missing for the price, worked out when a for-sale card is shown; the rewarded ad
    /// adds exactly this amount.
    /// </summary>
    private int _goldForReward;

    private void Awake()
    {
        // Falls back to a Button on the same GameObject when none is assigned in the Inspector.
        if (_buyButton == null)
            _buyButton = GetComponent<Button>();
    }

    /// <summary>
    /// Hides every part of the card and leaves only the not-found text; used when the list is
    /// empty.
    /// </summary>
    public void CardNotFoundInfo()
    {
        _silverArenaIcon.SetActive(false);
        _goldArenaIcon.SetActive(false);
        _rewardButton.SetActive(false);
        _lockItem.SetActive(false);
        _weaponIcon.gameObject.SetActive(false);
        _itemName.gameObject.SetActive(false);
        _itemPrice.gameObject.SetActive(false);
        _goldIcon.gameObject.SetActive(false);
        _buyButton.gameObject.SetActive(false);
        _inAppButton.gameObject.SetActive(false);
        _cardStateInfoText.gameObject.SetActive(false);
        _boughtText.gameObject.SetActive(false);
        _notFoundInfoText.gameObject.SetActive(true);
    }

    public void CardConfiguration(ItemManagerAsset.Items item)
    {
        // Reset first; only the for-sale branch sets it again, so locked and owned cards leave it
        // at zero.
        InAppsManager.difficitGold = 0;
        _silverArenaIcon.SetActive(false);
        _goldArenaIcon.SetActive(false);
        _notFoundInfoText.gameObject.SetActive(false);
        _rewardButton.SetActive(false);
        _cardStateInfoText.gameObject.SetActive(false);
        _buyButton.gameObject.SetActive(true);
        // Listeners from the previous card are dropped, so a press runs only the action for this
        // item.
        _buyButton.onClick.RemoveAllListeners();
        _inAppButton.gameObject.SetActive(false);
        // Cleared before LoaderOfType, which sets them again for this item; the branches below
        // depend on their new values.
        _purchased = false;
        _equipped = false;
        _thisCardItem = item;
        _itemName.gameObject.SetActive(true);
        _itemName.text = XLocalization.Get(_thisCardItem.ItemName);
        _itemPrice.gameObject.SetActive(true);
        _lockItem.SetActive(false);
        LoaderOfType(_thisCardItem.SubType);
        _weaponIcon.gameObject.SetActive(false);

        if (item.Icon != null)
        {
            _weaponIcon.gameObject.SetActive(true);
            _weaponIcon.sprite = item.Icon;
        }

        _boughtText.gameObject.SetActive(_purchased);

        if (_purchased)
        {
            _itemPrice.gameObject.SetActive(false);
            _goldIcon.SetActive(false);

            if (_equipped)
            {
                _buyButton.gameObject.SetActive(false);
                _notFoundInfoText.gameObject.SetActive(true);
                _notFoundInfoText.text = XLocalization.Get("equipped");
            }
            else
            {
                _buyButton.gameObject.SetActive(true);
                _buyButton.onClick.AddListener(EquipedCheck);
                _buttonText.text = XLocalization.Get("equip");
            }
        }
        else if (TournamentAdapterStatic.GetCurrentBattle(0).ArenaNum < item.RequiredRating)
        {
            // Locked: the current arena number is below the item's required rating, e.g. arena 1
            // against rating 2. The price shows but the buy button does not, and ratings 2 and 3
            // add the silver or gold arena icon.
            _lockItem.SetActive(true);
            _price = _thisCardItem.Price;
            _itemPrice.text = string.Empty + _price;
            _goldIcon.SetActive(true);
            _buyButton.gameObject.SetActive(false);
            _cardStateInfoText.gameObject.SetActive(true);
            _cardStateInfoText.text = XLocalization.Get("need_more_glory");

            if (_thisCardItem.RequiredRating == 2)
            {
                _silverArenaIcon.SetActive(true);
            }
            else if (_thisCardItem.RequiredRating == 3)
            {
                _goldArenaIcon.SetActive(true);
            }
        }
        else
        {
            _price = _thisCardItem.Price;
            // Gold still needed, negative when the player has more than the price. E.g. a price of
            // 500 with 320 gold gives 180, both here and in _goldForReward.
            InAppsManager.difficitGold = _price - GameData.GetGameData().CurrentGold;
            _itemPrice.text = string.Empty + _price;
            _goldIcon.SetActive(true);
            _goldForReward = _price - GameData.GetGameData().CurrentGold;

            // Enough gold opens the buy panel on press; otherwise the in-app and rewarded-ad
            // buttons take the buy button's place.
            if (BuyCardCheck())
            {
                _buyButton.gameObject.SetActive(true);
                _buyButton.onClick.AddListener(OpenBuyPanel);
                _buttonText.text = XLocalization.Get("buy");
                _cardStateInfoText.gameObject.SetActive(false);
            }
            else
            {
                _buyButton.gameObject.SetActive(false);
                _inAppButton.gameObject.SetActive(true);
                _rewardButton.SetActive(true);
            }
        }
    }

    public void RewardButtonWork()
    {
        // The ad is tried only when there is a connection and a rewarded video is ready for this
        // placement; each failure shows its own localized dialog.
        if (!AdsManager.IsInternetConection())
        {
            MessagesManager.ShowDialog(XLocalization.Get("internetErrorTitle"), XLocalization.Get("in-apps-internet-description"));
        }
        else if (AdsManager.IsReadyRewardedVideoStatic(PrilaVo.AdvertisingManager.UnityPlacementIDs.getItemMarket))
            AdsManager.Instance.ShowRewardedVideo(GiveBonusGold, PrilaVo.AdvertisingManager.UnityPlacementIDs.getItemMarket);
        else
            MessagesManager.ShowDialog(XLocalization.Get("in-apps-ad-not-found"), XLocalization.Get("in-apps-ad-not-found-description"));
    }

    /// <summary>
    /// Passed as the ad callback. Adding the shortfall brings gold up to the price, so the Purchase
    /// call leaves it at zero: 320 plus 180 is 500, minus 500 is 0.
    /// </summary>
    public void GiveBonusGold()
    {
        MediatorUnityAnalytics.SendEvent("RV_getItemMarket", AnalyticEventOnBtnUp.dictionryForAnalityc);
        // Unload comes before the gold change and Save after it, the same order Purchase uses.
        StaticCharacterCustomizator.Unload();
        GameData.GetGameData().CurrentGold += _goldForReward;
        StaticCharacterCustomizator.Save();
        _rewardButton.SetActive(false);
        Purchase();
    }

    /// <summary>
    /// Asks before buying; with the gold short at the press, the panel only says so.
    /// </summary>
    private void OpenBuyPanel()
    {
        BuyPanel panel = Instantiate(ArmoryManager.Instance.BuyPanelPrefab, ArmoryManager.Instance.transform);

        if (BuyCardCheck())
        {
            panel.PrepareForBuy(_itemName.text, _itemPrice.text);
            // Listeners run in the order they are added, so Purchase completes before the panel is
            // destroyed.
            panel.ButtonAccept.onClick.AddListener(Purchase);
            panel.ButtonAccept.onClick.AddListener(() => Destroy(panel.gameObject));
        }
        else
            panel.PrepareForOk();
    }

    private bool BuyCardCheck()
    {
        int gold = GameData.GetGameData().CurrentGold;

        // The check is inclusive: 500 gold buys an item priced at 500.
        if (gold >= _price)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Takes the price, records _itemForEquip as owned, saves, and sends an analytics event named
    /// after the item. It then turns the card into its owned state and puts the item on.
    /// </summary>
    public void Purchase()
    {
        StaticCharacterCustomizator.Unload();

        GameData.GetGameData().CurrentGold-= _price;
        GameData.GetGameData().AddPurchasedItem(_itemForEquip);

        StaticCharacterCustomizator.Save();
        MediatorUnityAnalytics.SendEvent("Market_Buy_" + _thisCardItem.ItemName, AnalyticEventOnBtnUp.dictionryForAnalityc);

        // From now on the button equips the item instead of reopening the panel.
        _buyButton.onClick.RemoveListener(OpenBuyPanel);
        _buyButton.onClick.AddListener(EquipedCheck);
        _buyButton.gameObject.SetActive(true);
        _buttonText.text = XLocalization.Get("equip");
        _itemPrice.text = XLocalization.Get("purchased");
        _boughtText.gameObject.SetActive(true);
        EquipedCheck();
    }

    private void EquipedCheck()
    {
        // Puts the card's object on. Then, when neither the right hand nor both hands hold
        // anything, it puts on each owned one-handed weapon in turn.
        StaticCharacterCustomizator.ClothObject(_itemForEquip);

        if (StaticCharacterCustomizator.HasObjectIn(CarringType.RIGHT_HAND) == null && StaticCharacterCustomizator.HasObjectIn(CarringType.TWO_HANDS) == null)
        {
            foreach (RPGGameObject item in GameData.GetGameData().GetPurchasedItems())
            {
                if (item is Weapon && (item as Weapon).Weapon_Type == WeaponType.One_Handed)
                    StaticCharacterCustomizator.ClothObject(item);
            }
        }

        // Unlike the same steps in LoaderOfType, this result is saved, and the card switches to
        // the equipped text.
        StaticCharacterCustomizator.Save();
        _buyButton.gameObject.SetActive(false);
        _notFoundInfoText.gameObject.SetActive(true);
        _notFoundInfoText.text = XLocalization.Get("equipped");
        _itemPrice.gameObject.SetActive(false);
    }

    /// <summary>
    /// Resolves _itemForEquip for the card's entry, using appierance as the sub type to match. The
    /// loop keeps the last owned match, so with duplicates the later one wins.
    /// </summary>
    private void LoaderOfType(int appierance)
    {
        StaticCharacterCustomizator.Unload();
        RPGGameObject[] items = GameData.GetGameData().GetPurchasedItems();
        _itemForEquip = null;

        foreach (RPGGameObject item in items)
        {
            if (item.ConvertToItemType() == _thisCardItem.ItemInnerType && item.Appearance == appierance)
            {
                _purchased = true;
                _itemForEquip = item;
            }
        }

        // Nothing owned: falls back to the template for this type and sub type, so the card still
        // has an object to show and buy.
        if (_itemForEquip == null)
        {
            switch (_thisCardItem.ItemInnerType)
            {
                case ItemType.oneHand:
                    _itemForEquip = RPGObjectsAsset.Instance.GetWeapon(appierance, WeaponType.One_Handed);
                    break;

                case ItemType.twoHand:
                    _itemForEquip = RPGObjectsAsset.Instance.GetWeapon(appierance, WeaponType.Two_Handed);
                    break;

                case ItemType.shield:
                    _itemForEquip = RPGObjectsAsset.Instance.GetWeapon(appierance, WeaponType.Shield);
                    break;

                case ItemType.armor:
                    _itemForEquip = RPGObjectsAsset.Instance.GetCloth(appierance);
                    break;
            }
        }

        // Equipped means the main character carries this exact object.
        if (_itemForEquip.CarredBy == GameData.GetGameData().MainCharacter)
            _equipped = true;

        // Same dressing steps as EquipedCheck, but nothing here calls Save.
        StaticCharacterCustomizator.ClothObject(_itemForEquip);

        if (StaticCharacterCustomizator.HasObjectIn(CarringType.RIGHT_HAND) == null && StaticCharacterCustomizator.HasObjectIn(CarringType.TWO_HANDS) == null)
        {
            foreach (RPGGameObject item in GameData.GetGameData().GetPurchasedItems())
            {
                if (item is Weapon && (item as Weapon).Weapon_Type == WeaponType.One_Handed)
                    StaticCharacterCustomizator.ClothObject(item);
            }
        }
    }
}
