/*
 * Credits gold for completed purchases and shows an error panel for failed ones; both paths end by
 * raising OnEndPurchase. Awake registers the window as Instance and shows the deficit panel from
 * the static deficit fields, so those take effect only when set before the window wakes. Closing
 * destroys the window, which raises OnEndManager.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The in-app gold window: opening and closing it is told to the game, and its IAP buttons'
/// purchase events come here.
/// </summary>
public class InAppsManager : MonoBehaviour
{
    public static InAppsManager Instance;

    public static event Action OnStartManager;
    public static event Action OnEndManager;

    public static int difficitGold;
    public static bool showDificitGoldMessage;

    public event Action OnEndPurchase;

    // The gold packs, smallest first.
    private static readonly string[] _productIDs = { "com.lornemex.gom.gold1000", "com.lornemex.gom.gold5000", "com.lornemex.gom.gold10000", "com.lornemex.gom.gold20000", "com.lornemex.gom.gold30000" };
    /// <summary>
    /// Matched to _productIDs by index, so both arrays must keep the same order and length.
    /// </summary>
    private static readonly int[] _productGold = { 1000, 5000, 10000, 20000, 30000 };

    [SerializeField]
    private GameObject _buyDificitGoldPanel;

    [SerializeField]
    private InAppsErrorPanel _errorPanelPrefab;

    private void Awake()
    {
        Instance = this;

        if (OnStartManager != null)
            OnStartManager();

        _buyDificitGoldPanel.SetActive(showDificitGoldMessage && difficitGold > 0);
    }

    private void OnDestroy()
    {
        if (OnEndManager != null)
            OnEndManager();
    }

    /// <summary>
    /// Picks the first, smallest pack whose gold covers the amount: 6000 gives the 10000 pack, and
    /// 40000 exceeds every pack and falls back to the 30000 one.
    /// </summary>
    public string GetProductIDByGold(int gold)
    {
        for (int i = 0; i < _productGold.Length; i++)
            if (_productGold[i] >= gold)
                return _productIDs[i];

        return _productIDs[_productIDs.Length - 1];
    }

    public int GetGoldByProductID(string productID)
    {
        int index = Array.IndexOf(_productIDs, productID);
        // An unknown ID credits zero gold, though the purchase still saves and ends.
        return index < 0 ? 0 : _productGold[index];
    }

    public void OnCompletePurchased(Product product)
    {
        GameData.GetGameData().CurrentGold += GetGoldByProductID(product.definition.id);
        GameData.GetGameData().Save();
        EndPurchase();
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        InAppsErrorPanel errorPanel = Instantiate(_errorPanelPrefab, transform);

        // The message keys depend on the connection; only the purchase error names the product.
        if (AdsManager.IsInternetConection())
            errorPanel.SetPanel("purchaseErrorTitle", "purchaseErrorDescription", product.definition.id);
        else
            errorPanel.SetPanel("internetErrorTitle", "in-apps-internet-description");

        EndPurchase();
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }

    private void EndPurchase()
    {
        if (OnEndPurchase != null)
            OnEndPurchase();
    }
}
