/*
 * Spawns another copy of the assigned prefab, with no parent, on every pointer click on this
 * object.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnFofInstantiatePrefub : MonoBehaviour, IPointerClickHandler
{
    [SerializeField]
    private Transform _prefub;

    public void OnPointerClick(PointerEventData eventData)
    {
        Instantiate(_prefub);
    }
}
