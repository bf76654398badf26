/*
 * Handles a completed Unity IAP purchase by its product definition id: "100goldencoin" logs
 * success, any other id logs that it is undefined, and a null product is ignored.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class StoreManger : MonoBehaviour
{
    public void OnPurchaseCompleted(Product product)
    {
        if(product !=null)
        {
            string ID = product.definition.id;

            switch(ID)
            {
                case "100goldencoin":

                    print("you have successfully purchased");
                    break;

                default:

                    print("Sorry, this prodruct is not defined");
                    break;


            }
        }


    }
}
