/*
 * Dialog with two modes. PrepareForBuy asks the player to confirm a purchase and leaves the accept
 * action to the caller through ButtonAccept. PrepareForOk shows a not-enough-gold notice. Cancel
 * or OK destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPanel : MonoBehaviour {
    [SerializeField]
    private Text _textMain;
    [SerializeField]
    private Button _buttonAccept;
    [SerializeField]
    private Button _buttonCancel;
    [SerializeField]
    private Button _buttonOk;

    public Button ButtonAccept
    {
        get { return _buttonAccept; }
    }
    public void PrepareForBuy(string itemName, string itemPrice)
    {
        _buttonOk.gameObject.SetActive(false);
        _buttonCancel.onClick.AddListener(ClosePanel);
        // For example, "Sword" and "100" give "Do you want to buy a Sword for 100 gold?".
        _textMain.text = string.Format("Do you want to buy a {0} for {1} gold?", itemName,itemPrice);
    }
    public void PrepareForOk()
    {
        _buttonAccept.gameObject.SetActive(false);
        _buttonCancel.gameObject.SetActive(false);
        _textMain.text = "Need more gold!";
        _buttonOk.onClick.AddListener(ClosePanel);
    }
    private void ClosePanel()
    {
        Destroy(gameObject);
    }
}
