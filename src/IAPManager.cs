/*
 * Sells seven consumable products through Unity IAP. Start registers their ids and calls
 * UnityPurchasing.Initialize, and the controller only becomes usable once the store answers with
 * OnInitialized. Every Buy method goes through BuyProductID, which starts a purchase only after
 * that and otherwise just logs. When a purchase goes through, ProcessPurchase matches the id
 * against the same seven fields, adds the fixed amount to Tienda's coins or gems, and reports it
 * complete.
 */
using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Real-money purchases through Unity IAP: seven consumable products, whose coins or gems are
/// granted through ControladorTienda once the store completes the purchase.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener
{
    public ControladorTienda Tienda;

    private IStoreController m_StoreController;

    //Productos
    public string GOLD_100 = "100goldencoin";
    public string GOLD_500 = "500goldencoin";
    public string GOLD_1000 = "1000goldencoin";
    public string Gemas_10 = "10gemas";
    public string Gemas_50 = "50gemas";
    public string Gemas_100 = "100gemas";
    public string Gemas_500 = "500gemas";

    void Start()
    {
        var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
        // The ids are read once here, so changing these fields after Start leaves the registered
        // products unchanged.
        foreach (string id in new[] { GOLD_100, GOLD_500, GOLD_1000, Gemas_10, Gemas_50, Gemas_100, Gemas_500 })
        {
            builder.AddProduct(id, ProductType.Consumable);
        }
        UnityPurchasing.Initialize(this, builder);
    }

    public bool IsInitialized()
    {
        return m_StoreController != null;
    }

    public string GetProducePriceFromStore(string id)
    {
        // m_StoreController is null until OnInitialized, so calling this earlier throws; check
        // IsInitialized first.
        return m_StoreController.products.WithID(id).metadata.localizedPriceString;
    }

    public void Buy100Gold() { BuyProductID(GOLD_100); }
    public void Buy500Gold() { BuyProductID(GOLD_500); }
    public void Buy1000Gold() { BuyProductID(GOLD_1000); }
    public void Buy10Gemas() { BuyProductID(Gemas_10); }
    public void Buy50Gemas() { BuyProductID(Gemas_50); }
    public void Buy100Gemas() { BuyProductID(Gemas_100); }
    public void Buy500Gemas() { BuyProductID(Gemas_500); }

    void BuyProductID(string id)
    {
        if (IsInitialized())
        {
            m_StoreController.InitiatePurchase(m_StoreController.products.WithID(id));
        }
        else
        {
            Debug.Log("La tienda no esta inicializada");
        }
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
    }

    /// <summary>
    /// Called by the store once a purchase is paid; grants the product's coins or gems.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;

        // An id that matches none of the fields grants nothing, yet it is still reported Complete
        // below.
        if (id == GOLD_100) Tienda.AddGold(100);
        else if (id == GOLD_500) Tienda.AddGold(500);
        else if (id == GOLD_1000) Tienda.AddGold(1000);
        else if (id == Gemas_10) Tienda.AddGemas(10);
        else if (id == Gemas_50) Tienda.AddGemas(50);
        else if (id == Gemas_100) Tienda.AddGemas(100);
        else if (id == Gemas_500) Tienda.AddGemas(500);

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("La compra de " + product.definition.id + " ha fallado: " + failureReason);
    }
}
