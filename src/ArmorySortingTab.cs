/*
 * Slides one of three sorting tabs up or down in response to ItemCardPanelManager's All, Store and
 * Equip events. The serialized tab kind decides which event raises this tab and which two lower
 * it, so the tab matching the last event is the raised one. Start subscribes through
 * ItemCardPanelManager.Instance, which must already be set, and OnDestroy removes the same
 * handlers.
 */
using UnityEngine;

public class ArmorySortingTab : MonoBehaviour {
    [SerializeField]
    private ArmorySortingTabState _currentTabState;
    public enum ArmorySortingTabState {
        ForAll,
        ForStore,
        ForEquip
    }

    void Start()
    {
        ItemCardPanelManager itemCardManager = ItemCardPanelManager.Instance;
        switch(_currentTabState)
        {
            case ArmorySortingTabState.ForAll:
                // The All tab is raised at once, before any event arrives.
                OnActivation();
                itemCardManager.OnAllEvent += OnActivation;
                itemCardManager.OnStoreEvent += OnDisactivation;
                itemCardManager.OnEquipEvent += OnDisactivation;
            break;
            case ArmorySortingTabState.ForStore:
                itemCardManager.OnAllEvent += OnDisactivation;
                itemCardManager.OnStoreEvent += OnActivation;
                itemCardManager.OnEquipEvent += OnDisactivation;
            break;
            case ArmorySortingTabState.ForEquip:
                itemCardManager.OnAllEvent += OnDisactivation;
                itemCardManager.OnStoreEvent += OnDisactivation;
                itemCardManager.OnEquipEvent += OnActivation;
            break;
        }
    }
    public void OnActivation()
    {
        // Tweens the tab's RectTransform to y 30 over 0.1 s, and OnDisactivation tweens it back to
        // y 0 in the same time. Both targets are absolute, so repeated calls end in the same
        // place.
        LeanTween.moveY(gameObject.GetComponent<RectTransform>(), 30f, 0.1f);
    }
    public void OnDisactivation()
    {
        LeanTween.moveY(gameObject.GetComponent<RectTransform>(), 0f, 0.1f);
    }
    void OnDestroy()
    {
        // Must remove exactly the delegates Start added for this tab kind. Otherwise the manager's
        // events would keep holding this destroyed tab.
        ItemCardPanelManager itemCardManager = ItemCardPanelManager.Instance;
		switch (_currentTabState) {
			case ArmorySortingTabState.ForAll:
				OnActivation ();
				itemCardManager.OnAllEvent -= OnActivation;
				itemCardManager.OnStoreEvent -= OnDisactivation;
				itemCardManager.OnEquipEvent -= OnDisactivation;
				break;
			case ArmorySortingTabState.ForStore:
				itemCardManager.OnAllEvent -= OnDisactivation;
				itemCardManager.OnStoreEvent -= OnActivation;
				itemCardManager.OnEquipEvent -= OnDisactivation;
				break;
			case ArmorySortingTabState.ForEquip:
				itemCardManager.OnAllEvent -= OnDisactivation;
				itemCardManager.OnStoreEvent -= OnDisactivation;
				itemCardManager.OnEquipEvent -= OnActivation;
				break;
		}
    }

}
