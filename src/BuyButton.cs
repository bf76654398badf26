/*
 * Shop button for an in-app purchase item: it shows the store price next to its label once
 * IAPManager is initialized, and on click calls the IAPManager buy method for its ItemType.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class BuyButton : MonoBehaviour
{

    public IAPManager iAPManager;

    public ItemType itemType;

    public Text priceText;
    private string defaultText;

    void Start()
    {
        // The original label is cached before the coroutine appends the price, so the price is
        // added once to the base text.
        defaultText = priceText.text;
        StartCoroutine(LoadPriceRoutine());
    }

    public void ClickBuy()
    {
        // Each ItemType maps to one IAPManager buy method; an unlisted value does nothing.
        switch (itemType)
        {
            case ItemType.Gold100:
                iAPManager.Buy100Gold();
                break;
            case ItemType.Gold500:
                iAPManager.Buy500Gold();
                break;
            case ItemType.Gold1000:
                iAPManager.Buy1000Gold();
                break;
            case ItemType.Gemas10:
                iAPManager.Buy10Gemas();
                break;
            case ItemType.Gemas50:
                iAPManager.Buy50Gemas();
                break;
            case ItemType.Gemas100: 
                iAPManager.Buy100Gemas();
                break;
            case ItemType.Gemas500:
                iAPManager.Buy500Gemas();
                break;
            default:
                break;
        }
    }

    IEnumerator LoadPriceRoutine()
    {
        // It polls once per frame and does not give up, so the label keeps its default text until
        // the store is ready.
        while (!iAPManager.IsInitialized())
        {
            yield return null;
        }

        string price = "";
        switch (itemType)
        {
            case ItemType.Gold100:
                price = iAPManager.GetProducePriceFromStore(iAPManager.GOLD_100);
                break;
            case ItemType.Gold500:
                price = iAPManager.GetProducePriceFromStore(iAPManager.GOLD_500);
                break;
            case ItemType.Gold1000:
                price = iAPManager.GetProducePriceFromStore(iAPManager.GOLD_1000);
               break;
            case ItemType.Gemas10:
                price = iAPManager.GetProducePriceFromStore(iAPManager.Gemas_10);
                break;
            case ItemType.Gemas50:
                price = iAPManager.GetProducePriceFromStore(iAPManager.Gemas_50);
                break;
            case ItemType.Gemas100:
                price = iAPManager.GetProducePriceFromStore(iAPManager.Gemas_100);
                break;
            case ItemType.Gemas500:
                price = iAPManager.GetProducePriceFromStore(iAPManager.Gemas_500);
                break;

            default:
                break;
        }

        // If no case matched, price stays empty and the label gets only a trailing space.
        priceText.text = defaultText + " " + price;
    }

    /// <summary>
    /// Selects both the product identifier for the price lookup and the buy method called on click.
    /// </summary>
    public enum ItemType
    {
        Gold100,
        Gold500,
        Gold1000,
        Gemas10,
        Gemas50,
        Gemas100,
        Gemas500,
    }


}
