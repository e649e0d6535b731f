/*
 * Disables this tab's button every frame while ArmoryManager's current state equals its
 * CurrentTabState.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArmoryTabElement : MonoBehaviour {

    public ArmoryManager.ArmoryState CurrentTabState;
    private Button _buttonComponent;
	void Start () {
        _buttonComponent = GetComponent<Button>();
    }
	
	void Update () {
        _buttonComponent.interactable = (ArmoryManager.Instance.ArmoryCurrentState == CurrentTabState) ? false : true;
	}
}
