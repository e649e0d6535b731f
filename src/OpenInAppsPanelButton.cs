/*
 * Opens the in-app store by instantiating its prefab on click. It first tells InAppsManager
 * whether to show the gold-deficit message.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class OpenInAppsPanelButton : MonoBehaviour, IPointerClickHandler
{
    public Transform Prefub;
    public bool ShowDeficit;

    public void OnPointerClick(PointerEventData eventData)
    {
        InAppsManager.showDificitGoldMessage = ShowDeficit;
        Instantiate(Prefub);
    }
}
