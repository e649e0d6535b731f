/*
 * Pops up an offer panel showing how much gold a stat upgrade is short of, and marks the button
 * that opened it with an active sprite. Show publishes the deficit to InAppsManager.difficitGold
 * and Hide clears it back to 0. A click outside the panel hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterParamsInAppPanel : MonoBehaviour
{
    public static CharacterParamsInAppPanel Instance;

    [SerializeField]
    private GameObject _inAppPanel;

    [SerializeField]
    private Text _amountText;

    [SerializeField]
    private Sprite _noMoneyButtonActive;
    [SerializeField]
    private Sprite _noMoneyButtonInactive;
    private Image _noMoneyButton;

    private float _uncloseableTime;
    private void OnEnable()
    {
        Instance = this;
        Hide();
    }
    
    private void Update()
    {
        if (InAppsManager.Instance != null)
        {
            // While an InAppsManager window exists, the timer is held at 0.3 seconds. So the click
            // that closes that window, and any click in the next 0.3 seconds, cannot also close
            // this panel.
            _uncloseableTime = 0.3f;
        }

        if (_uncloseableTime > 0)
        {
            _uncloseableTime -= Time.deltaTime;
        }

        if ( _uncloseableTime <= 0 && Input.GetMouseButtonDown(0) && !IsMouseInsidePanel())
        {
            Hide();
        }

    }

    private bool IsMouseInsidePanel()
    {
        // Treats the screen-space mouse position as a world point and tests it against the panel
        // rect in the panel's local space.
        Rect panelRect = ((RectTransform)_inAppPanel.transform).rect;
        return panelRect.Contains(_inAppPanel.transform.worldToLocalMatrix.MultiplyPoint(Input.mousePosition));
    }

    public void Show(Vector2 position, int goldAmount, Image noMoneyButton)
    {
        InAppsManager.difficitGold = goldAmount;
        
        // Only one button is highlighted at a time: the previous one gets its inactive sprite back
        // before the new one is stored.
        if (_noMoneyButton != null)
        {
            _noMoneyButton.sprite = _noMoneyButtonInactive;
        }
        _noMoneyButton = noMoneyButton;
        noMoneyButton.sprite = _noMoneyButtonActive;

        _amountText.text = goldAmount.ToString();
        _inAppPanel.SetActive(true);
    }
    private void Hide()
    {
        InAppsManager.difficitGold = 0;

        if (_noMoneyButton != null)
        {
            _noMoneyButton.sprite = _noMoneyButtonInactive;
        }

        _inAppPanel.SetActive(false);
    }

    
}
