/*
 * Purchase error popup with two layouts. SetPanel without a product shows only an OK button.
 * SetPanel with a product id shows a Close button and a repeat IAPButton bound to that product.
 * OnCompletePurchased passes a completed product to InAppsManager and closes the popup.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class InAppsErrorPanel : MonoBehaviour
{
    [SerializeField]
    private GameObject _closeButton;
    [SerializeField]
    private GameObject _okeyButton;
    [SerializeField]
    private IAPButton _repeatButton;

    [SerializeField]
    private Text _errorTitleText;
    [SerializeField]
    private Text _errorDescriptionText;
    
    public void SetPanel(string errorTitle, string errorDescription)
    {
       
        _okeyButton.SetActive(true);
        _repeatButton.gameObject.SetActive(false);
        _closeButton.SetActive(false);
        _errorTitleText.text = XLocalization.Get(errorTitle);
        _errorDescriptionText.text = XLocalization.Get(errorDescription);
    }
    public void SetPanel(string errorTitle, string errorDescription, string productID)
    {
       
        _okeyButton.SetActive(false);
        _repeatButton.gameObject.SetActive(true);
        _closeButton.SetActive(true);
        _errorTitleText.text = XLocalization.Get(errorTitle);
        _errorDescriptionText.text = XLocalization.Get(errorDescription);
        _repeatButton.productId = productID;
    }
    

    void Start () {
	}
    public void OnCompletePurchased(Product product)
    {
        // A null product is not forwarded, but the panel closes either way.
        if (product != null)
            InAppsManager.Instance.OnCompletePurchased(product);
        OnClose();
    }
    public void OnClose ()
    {
        Destroy(gameObject);
    }
}
