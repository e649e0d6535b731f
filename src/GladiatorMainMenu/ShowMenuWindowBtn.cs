/*
 * Makes a button open its configured window prefab through MainMenuManager, which records it in
 * the navigation history.
 */
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;

namespace GladiatorMainMenu
{
    public class ShowMenuWindowBtn : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _windowPrefub;

        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(Show);
        }
        private void Show()
        {
            // Relies on MainMenuManager.Inst, which is set in that manager's Awake.
            MainMenuManager.Inst.ShowWindow(_windowPrefub);
        }

        private void Update()
        {
           
        }

    }
}
