/*
 * Keeps a static reference to the active component and, on any frame where the pending flag is
 * set, copies each transaction's product id from the held list into an array and logs it. Start
 * clears the flag and creates an empty list before the first Update.
 */
using UnityEngine;

public class GoogleIAPHelper : MonoBehaviour
{

    private static GoogleIAPHelper _instance;

    bool thingsToConsume = false;
    IAP.TransactionList tList;
    private string[] productsToConsume;

    public static GoogleIAPHelper instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        // Each Awake overwrites the static reference, so with several instances the last one
        // awakened wins.
        _instance = this;
    }

    // Use this for initialization
    void Start()
    {
        thingsToConsume = false;
        tList = new IAP.TransactionList();
    }

    // Update is called once per frame
    void Update()
    {

        if(thingsToConsume)
        {
            productsToConsume = new string[tList.Count];
            for (int idx = 0; idx < tList.Count; idx++)
            {
                string pid = tList[idx].productId;
                productsToConsume[idx] = pid;
                Debug.Log("Consume " + pid);
            }
            bool thereAreProductsToConsume = productsToConsume.Length > 0;

            // Clearing the flag makes the copy run once per request, not every frame.
            thingsToConsume = false;
        }
    }

    private void OnRestorePurchases(bool success, IAP.TransactionList transactionList)
    {
    }

    bool AreWeReadyToRestore()
    {
        return true;
    }

    public bool IsProductConsumable(string pid)
    {
        Debug.Log("AW IsProductConsumable " + pid);
        return true;
    }
}
