using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attach to any button to allow clicking it with 'Escape' button if no other button have used this script.
/// When some button have clicked with 'Escape', this script catch it, so if some window have opened with buttons, and you open another window with back button,
/// after closing secondary window back button will be active again.
/// </summary>
public class KeyboardBackButton : MonoBehaviour
{
    Button _button;
    static KeyboardBackButton _currentActiveButton;
    KeyboardBackButton _previousActiveButton;

    void Start()
    {
        _button = GetComponent<Button>();
    }

    void Update()
    {
        // Only the most recently enabled button reacts, and only while it is interactable.
        if (_currentActiveButton == this && Input.GetKeyDown(KeyCode.Escape) && _button.interactable)
        {
            _button.onClick.Invoke();
        }
    }

    void OnEnable()
    {
        if (_currentActiveButton != this)
        {
            _previousActiveButton = _currentActiveButton;
            _currentActiveButton = this;
        }
    }

    void OnDisable()
    {
        if (_currentActiveButton == this)
            _currentActiveButton = _previousActiveButton;
    }
}
