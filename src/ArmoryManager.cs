/*
 * Drives the armory screen's four item tabs. Each tab handler stores the shared current state, has
 * ItemCardPanelManager load that tab's cards and moves the camera through
 * ArmoryMenuCameraController. Only then does it raise its tab event, so listeners see the new
 * state. Start picks the tab that matches the character's carried weapon. The static Instance lets
 * tab buttons and other screens reach this manager.
 */
using DZ_RPG_Engine;
using System.Collections.Generic;
using UnityEngine;

public class ArmoryManager : MonoBehaviour {
    public delegate void OnOneHandDelegate();
    public delegate void OnTwoHandDelegate();
    public delegate void OnShieldDelegate();
    public delegate void OnArmorDelegate();

    /// <summary>
    /// Each event is raised only after its tab has been switched. An event with no subscribers is
    /// null, which is why each handler checks before calling it.
    /// </summary>
    public event OnOneHandDelegate OnOneHandEvent;
    public event OnTwoHandDelegate OnTwoHandEvent;
    public event OnShieldDelegate OnShieldEvent;
    public event OnArmorDelegate OnArmorEvent;
    //------------------------------------------//
    public enum ArmoryState {
        oneHandWeapons,
        twoHandWeapons,
        shields,
        armors,
    }
    //------------------------------------------//
    [SerializeField]
    private BuyPanel _buyPanelPrefab;
    [SerializeField]
    private ItemCardPanelManager _itemCardPanelManager;
    //------------------------------------------//
    private ArmoryState _armoryCurrentState;
    //------------------------------------------//
    public static ArmoryManager Instance;
    //------------------------------------------//
    public ArmoryState ArmoryCurrentState
    {
        get{ return _armoryCurrentState; }
        set { _armoryCurrentState = value; }
    }
    /// <summary>
    /// Exposed so other code can open buy dialogs from it; this manager does not instantiate the
    /// prefab itself.
    /// </summary>
    public BuyPanel BuyPanelPrefab
    {
        get { return _buyPanelPrefab; }
    }
	private void Awake()
	{
		// Set in Awake so scripts that read it from Start or Update find it ready. The default
		// state is oneHandWeapons, but no cards are loaded until a tab handler runs.
		Instance = this;
        _armoryCurrentState = ArmoryState.oneHandWeapons;
	}
	private void OnDestroy() {
        // Leaving the armory unloads the customizer data and sends the camera back to its start
        // view. This needs the camera controller's Instance to still be set at that point.
        StaticCharacterCustomizator.Unload();
        ArmoryMenuCameraController.Instance.OnStartCamera();
    }
	// Use this for initialization
	void Start () {
        // Walks every carried object and switches to the tab of each one- or two-handed weapon in
        // turn, so the last such weapon decides the tab. For example, a one-handed weapon followed
        // by a two-handed one ends on twoHandWeapons. With no such weapon, no tab handler runs
        // here and no cards are loaded.
        List<CarredObject> equippedItems = GameData.GetGameData().MainCharacter.ClosedOnHuman.AllCarringObjects;
        for (int i = 0; i < equippedItems.Count; i++)
        {
            // The as cast yields null for carried objects that are not weapons, and the check
            // below skips them. Other weapon types fall through the switch unchanged.
            Weapon weapon = equippedItems[i].CarredRPGGameObject as Weapon;
            if(weapon!=null)
            {
                switch(weapon.Weapon_Type)
                {
                    case WeaponType.One_Handed:
                        OnOneHand();
                        break;
                    case WeaponType.Two_Handed:
                        OnTwoHand();
                        break;
                }
            }
        }
	}
    // обработка нажатия вкладок
    public void OnOneHand() {
        // State, cards and camera change before the event fires, so a listener already sees
        // ArmoryCurrentState equal to the pressed tab.
        ChangeArmoryState(ArmoryState.oneHandWeapons);
        if (OnOneHandEvent != null)
            OnOneHandEvent();
    }
    public void OnTwoHand() {
        ChangeArmoryState(ArmoryState.twoHandWeapons);
        if (OnTwoHandEvent != null)
            OnTwoHandEvent();
    }
    public void OnShield() {
        ChangeArmoryState(ArmoryState.shields);
        if (OnShieldEvent != null)
            OnShieldEvent();
    }
    public void OnArmor() {
        ChangeArmoryState(ArmoryState.armors);
        if (OnArmorEvent != null)
            OnArmorEvent();
    }
    /// <summary>
    /// Переключение состояния
    /// </summary>
    /// <param name="requiredState"></param>
    public void GoToRequiredState(ArmoryState requiredState)
    {
        // Routes through the tab handlers so the tab events fire too. Calling ChangeArmoryState
        // directly switches cards and camera without raising any event.
        switch(requiredState)
        {
            case ArmoryState.armors:
                OnArmor();
            break;
            case ArmoryState.oneHandWeapons:
                OnOneHand();
                break;
            case ArmoryState.shields:
                OnShield();
                break;
            case ArmoryState.twoHandWeapons:
                OnTwoHand();
                break;
        }
    }

    // метод, который переключает кнопки вкладок + 
    // подгружает карточки в выбранную вкладку + 
    // задаёт состояние камере
    public void ChangeArmoryState(ArmoryState currentState) {
        // Each case stores the state, asks ItemCardPanelManager for the matching ItemType and
        // moves the camera. Armor has no camera view of its own and reuses the start view.
        switch(currentState)
        {
            case ArmoryState.oneHandWeapons:
                _armoryCurrentState = ArmoryState.oneHandWeapons;
                _itemCardPanelManager.LoadingCards(ItemType.oneHand);
                ArmoryMenuCameraController.Instance.OnOneHandWeaponCamera();
                break;
            case ArmoryState.twoHandWeapons:
                _armoryCurrentState = ArmoryState.twoHandWeapons;
                _itemCardPanelManager.LoadingCards(ItemType.twoHand);
                ArmoryMenuCameraController.Instance.OnTwoHandWeaponCamera();
                break;
            case ArmoryState.shields:
                _armoryCurrentState = ArmoryState.shields;
                _itemCardPanelManager.LoadingCards(ItemType.shield);
                ArmoryMenuCameraController.Instance.OnShieldCamera();
                break;
            case ArmoryState.armors:
                _armoryCurrentState = ArmoryState.armors;
                _itemCardPanelManager.LoadingCards(ItemType.armor);
                ArmoryMenuCameraController.Instance.OnStartCamera();
                break;
        }
    }
}
