/*
 * Shows one menu window at a time inside a container, instantiating window prefabs and keeping a
 * navigation history of them. ShowWindow with a prefab pushes it onto a static stack and shows the
 * back button; with null it returns to the default window and clears the history. The back button
 * pops the stack and re-instantiates the window below. Because the stack is static it survives
 * scene reloads, and Start reopens the last window. Escape on the root window asks before
 * quitting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;

namespace GladiatorMainMenu
{
    public class MainMenuManager : MonoBehaviour
    {
        [SerializeField]
        private RectTransform _defaultWindow;

        [SerializeField]
        private RectTransform _containerForWindow;

        [SerializeField]
        private GameObject _backButton;

        [SerializeField]
        private GameObject _settingButton;

        [SerializeField]
        private Text _titleText;
        
        /// <summary>
        /// Holds prefabs, not instances. Its top is the window currently shown, except when the
        /// default window is up, in which case the stack is empty.
        /// </summary>
        private static Stack<RectTransform> _windowPrefubsStack = new Stack<RectTransform>();
        public static Stack<RectTransform> WindowPrefubsStack
        {
            get { return _windowPrefubsStack; }
        }

        private RectTransform _activeWindow;

        private static MainMenuManager _inst;
        
        public static MainMenuManager Inst
        {
            get
            {
                return _inst;
            }
        }

        private void Awake()
        {
            _inst = this;
            _backButton.GetComponent<Button>().onClick.AddListener(ShowPrevWindow);
        }

        private void Start()
        {
            if (_windowPrefubsStack.Count > 0)
            {
                // Pop followed by ShowWindow pushes the same prefab back, so the history depth is
                // unchanged.
                ShowWindow(_windowPrefubsStack.Pop());
            }
            else
            {
                ShowWindow(null);
            }
        }

        private void Update()
        {
            // Only on the root window, where the back button is hidden, and while no in-app store
            // window exists.
            if (Input.GetKeyDown(KeyCode.Escape) && !_backButton.activeSelf && InAppsManager.Instance == null)
            {
                MessagesManager.ShowDialog(XLocalization.Get("confirmExitTitle"), XLocalization.Get("confirmExitText"),
                    XLocalization.Get("confirm"), XLocalization.Get("cancel"), new Action<bool>(agreed =>
                    {
                        if (agreed)
                        {
                            Application.Quit();
                        }
                    }));
            }
        }

        private void ShowPrevWindow()
        {
            // With one entry or none there is nothing earlier to return to, so the default window
            // is shown.
            if (_windowPrefubsStack.Count < 2)
            {
                PlacePrefabToWindowContainer(_defaultWindow);
                _windowPrefubsStack.Clear();
                _backButton.SetActive(false);
                _settingButton.SetActive(true);
            }
            else
            {
                // Discards the current window and shows the new top with Peek, which leaves it on
                // the stack as the current entry.
                _windowPrefubsStack.Pop();
                PlacePrefabToWindowContainer(_windowPrefubsStack.Peek());
                if (_windowPrefubsStack.Count == 0)
                {
                    _windowPrefubsStack.Clear();
                    _backButton.SetActive(false);
                    _settingButton.SetActive(true);
                }
            }
        }

        public void ShowWindow(RectTransform prefub)
        {
            if (prefub == null)
            {
                PlacePrefabToWindowContainer(_defaultWindow);
                _windowPrefubsStack.Clear();
                _backButton.SetActive(false);
                _settingButton.SetActive(true);
            }
            else
            {
                PlacePrefabToWindowContainer(prefub);
                _windowPrefubsStack.Push(prefub);
                _backButton.SetActive(true);
                _settingButton.SetActive(false);
            }
        }

        private void PlacePrefabToWindowContainer(RectTransform prefub)
        {
            if (_activeWindow != null)
            {
                // The previous instance is destroyed so the container holds a single window.
                Destroy(_activeWindow.gameObject);
            }
            _activeWindow = Instantiate(prefub, _containerForWindow, false);
            if (_titleText != null)
            {
                // The title is looked up in XLocalization using the prefab's name as the key.
                _titleText.text = XLocalization.Get(prefub.name);
            }
        }
    }
}
