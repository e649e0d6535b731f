/*
 * Offers a gold pack when the player lacks gold. Each time the panel is enabled, it asks
 * InAppsManager for the product covering the current deficit. It then fills the description
 * template with the deficit, that product's gold and its store price, and points the attached
 * IAPButton at the product. Clicking the button also sends an analytics event for that product.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;


public class BuyDificitGoldPanel : MonoBehaviour
{
    [SerializeField]
    private Text _description;
    [SerializeField]
    private Button _buyBtn;

    private string idProduct;

    void Start()
    {
        InvokeRepeating("CheckUpdateProduct", 0.1f, 0.1f);
        _buyBtn.onClick.AddListener(OnClick);
    }

    private void OnEnable()
    {
        // OnEnable runs on every reactivation, so the product and text follow the deficit at the
        // moment the panel is shown.
        idProduct = InAppsManager.Instance.GetProductIDByGold(InAppsManager.difficitGold);
        InitDescription();
    }

    private void CheckUpdateProduct()
    {
    }

    private void InitDescription()
    {
        _description.text = XLocalization.Get("dificitGoldDescription");
        // Placeholders are replaced one after another in the looked-up text. A template without a
        // given placeholder is left unchanged by that step.
        _description.text = _description.text.Replace("<dificit>", "" + InAppsManager.difficitGold);
        Product product = IAPButton.IAPButtonStoreManager.Instance.GetProduct(idProduct);
        Debug.Log(idProduct);
        _description.text = _description.text.Replace("<gold>", "" + InAppsManager.Instance.GetGoldByProductID(idProduct));
        _description.text = _description.text.Replace("<price>", "" + product.metadata.localizedPriceString);
        IAPButton button = _buyBtn.GetComponent<IAPButton>();
        button.productId = idProduct;
        // Disabling and re-enabling makes Unity run the IAPButton's OnDisable and OnEnable again,
        // now with the new productId.
        button.enabled = false;
        button.enabled = true;
    }

    private void OnClick()
    {
        // Each of the five known product ids sends its own analytics event; any other id sends
        // nothing.
        switch(idProduct)
        {
            case "com.lornemex.gom.gold1000":
                MediatorUnityAnalytics.SendEvent("Dificit_Click_InApp_gold1000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                break;

            case "com.lornemex.gom.gold5000":
                MediatorUnityAnalytics.SendEvent("Dificit_Click_InApp_gold5000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                break;

            case "com.lornemex.gom.gold10000":
                MediatorUnityAnalytics.SendEvent("Dificit_Click_InApp_gold10000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                break;

            case "com.lornemex.gom.gold20000":
                MediatorUnityAnalytics.SendEvent("Dificit_Click_InApp_gold20000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                break;

            case "com.lornemex.gom.gold30000":
                MediatorUnityAnalytics.SendEvent("Dificit_Click_InApp_gold30000", AnalyticEventOnBtnUp.dictionryForAnalityc);
                break;
        }
    }

}
