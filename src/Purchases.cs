/*
 * Drives in-app purchases of hint packs from a Unity component that Awake publishes as the static
 * comp. StartIAP builds product ids from the Exchange catalogue, requests them from IAPManager,
 * and polls every minute, re-requesting until the status reaches PRODUCTS_SUCCESS. Store buttons
 * only start a purchase once that status is reached. A purchase stores the pack number, hint count
 * and product in fields that OnPurchaseCompleted reads later to grant hints, log and show a popup,
 * so a second purchase started before the first returns would overwrite them.
 */
using UnityEngine;
using System.Collections;

public class Purchases : MonoBehaviour
{
  public enum PRODUCTSStatus
  {
    PRODUCTS_KICK_FAIL,
    PRODUCTS_GETTING_PRODUCTS,
    PRODUCTS_FAIL,
    PRODUCTS_SUCCESS,
  }

  public string PurchaseID;
  public int whichHintPack = 0;
  public int numHintsBeingPurchased = 0;
  public string[] productIds;

  public IAP.ProductList allProducts = new IAP.ProductList();
  public IAP.TransactionList allTransactions = new IAP.TransactionList();

  public IAP.Product iapproduct;

  public static Purchases comp { get { return m_component; } }

  public Purchases()
  {
  }

  private static Purchases m_component = null;

  /// <summary>
  /// PollForProducts retries both PRODUCTS_KICK_FAIL and PRODUCTS_FAIL; while
  /// PRODUCTS_GETTING_PRODUCTS it waits without asking again.
  /// </summary>
  public PRODUCTSStatus requestProductsStatus = PRODUCTSStatus.PRODUCTS_KICK_FAIL;

  void Awake()
  {
    m_component = this;
  }

  // Use this for initialization
  void Start()
  {
  }

  // Update is called once per frame
  void Update()
  {
  }

  public void StartIAP()
  {
    StartCoroutine(IAPInit());
  }

  IEnumerator IAPInit()
  {

    yield return new WaitForSeconds(1.0f);


    // Ids are placed in the same order as Exchange's item indices.
    productIds = new string[Exchange.comp.HowManyItems()];
    for (int i = 0; i < Exchange.comp.HowManyItems(); i++)
    {
      productIds[i] = Exchange.comp.GetItemID(i);
    }
    doRequestProducts();

    StartCoroutine(PollForProducts());
  }

  IEnumerator PollForProducts()
  {
    while (true)
    {
      // The wait comes first, so a retry happens at least 60 seconds after the previous request,
      // and the loop ends only on PRODUCTS_SUCCESS.
      yield return new WaitForSeconds(60.0f);
      if (requestProductsStatus == PRODUCTSStatus.PRODUCTS_SUCCESS)
        break;
      if ((requestProductsStatus == PRODUCTSStatus.PRODUCTS_KICK_FAIL) ||
        (requestProductsStatus == PRODUCTSStatus.PRODUCTS_FAIL))
      {
        doRequestProducts();
      }
    }
  }

  public void doRequestProducts()
  {
    // The status is reset before Request because the callback may already have run when Request
    // returns; the check below then moves to PRODUCTS_GETTING_PRODUCTS only if no final status was
    // set, and a false return leaves PRODUCTS_KICK_FAIL for the poll to retry.
    requestProductsStatus = PRODUCTSStatus.PRODUCTS_KICK_FAIL;
    bool ok = IAPManager.system.Request(productIds, this.OnRequestCompleted);

    if (ok)
    {
      if ((requestProductsStatus != PRODUCTSStatus.PRODUCTS_SUCCESS) &&
          (requestProductsStatus != PRODUCTSStatus.PRODUCTS_FAIL))
      {
        requestProductsStatus = PRODUCTSStatus.PRODUCTS_GETTING_PRODUCTS;
      }
    }
  }

  public void OnRequestCompleted(bool success, string error, IAP.ProductList products)
  {
    // A mismatched count still replaces allProducts but marks PRODUCTS_FAIL: if Exchange lists 3
    // items and 2 come back, the status ends as PRODUCTS_FAIL and the poll asks again.
    requestProductsStatus = PRODUCTSStatus.PRODUCTS_FAIL;
    if (success)
    {
      allProducts = products;
      requestProductsStatus = PRODUCTSStatus.PRODUCTS_SUCCESS;

      // Catch the condition that we have received back a different number of products than we expected
      if (allProducts.Count != Exchange.comp.HowManyItems())
      {
        requestProductsStatus = PRODUCTSStatus.PRODUCTS_FAIL;
      }
    }
  }

  public bool doWeHaveOurProducts()
  {
    if (requestProductsStatus == PRODUCTSStatus.PRODUCTS_SUCCESS)
      return true;
    return false;
  }


  /// <summary>
  /// Button 3 goes to the clapperboard even before products load; any other number is used directly
  /// as the hint pack number.
  /// </summary>
  public void StoreButtonPressed(int butNum)
  {
    if (butNum == 3) // clapperboard
    {
      CrosswordGrid.comp.ClickedClapperboard(true);
      return;
    }
    if (!doWeHaveOurProducts())
      return;

    Sfx.instance.Play("select");

    purchasingHints(butNum);
  }

  public void purchasingHints(int pack)
  {
    whichHintPack = pack;


    numHintsBeingPurchased = Exchange.comp.GetHintsForItemNumber(whichHintPack);
    string item_id = Exchange.comp.GetItemIDForHintsPackNumber(whichHintPack);

    // Find the product corresponding to the item id in the catalogue
    int i = Exchange.comp.getProductNumInList(item_id);

    // The index comes from Exchange's lookup of the item id, so it assumes allProducts is ordered
    // as Exchange expects.
    IAP.Product product = allProducts[i];


    //Save the whole product to enable purchase validation
    iapproduct = product;

    // The result arrives in OnPurchaseCompleted, which relies on whichHintPack,
    // numHintsBeingPurchased and iapproduct as set above.
    IAPManager.system.Purchase(product, this.OnPurchaseCompleted);

  }


  /// <summary>
  /// Failed and Cancelled only show a popup; Succeeded validates the receipt with the stored
  /// product's price and currency, updates the hints text and PurchaseID for packs 0 to 2 (pack 0
  /// also turns off adverts), then logs the hints and adds the pack's price tier to the lifetime
  /// value.
  /// </summary>
  public void OnPurchaseCompleted(IAP.PurchaseResult result, string error, IAP.Transaction transaction)
  {
    if (result == IAP.PurchaseResult.Failed)
    {
      PopupController.comp.AddPopup(PopupController.WhichPopup.PurchaseResultsFail, 0f);
    }
    else if (result == IAP.PurchaseResult.Cancelled)
    {
      PopupController.comp.AddPopup(PopupController.WhichPopup.PurchaseResultsCancel, 0f);
    }
    else if (result == IAP.PurchaseResult.Succeeded)
    {
      Common.AF.Instance.ValidateReceipt(transaction.productId, transaction.purchaseData, transaction.signature, iapproduct.price, iapproduct.currencyCode, null);
      PopupController.comp.AddPopup(PopupController.WhichPopup.PurchaseResultsOK, 0f);
      if (whichHintPack == 0)
      {
        CrosswordGrid.comp.SetNumHintsText(numHintsBeingPurchased);
        PlayerProgress.SetNoAdverts();
        PurchaseID = "HintsPack1";
        CrosswordGrid.comp.setUpFlurryAnalyticsEvent(CrosswordGrid.flurryEvent.FE_HINTS_PURCHASED_ITEM0);

      }
      if (whichHintPack == 1)
      {
        CrosswordGrid.comp.SetNumHintsText(numHintsBeingPurchased);
        PurchaseID = "HintsPack2";
        CrosswordGrid.comp.setUpFlurryAnalyticsEvent(CrosswordGrid.flurryEvent.FE_HINTS_PURCHASED_ITEM1);
      }
      if (whichHintPack == 2)
      {
        CrosswordGrid.comp.SetNumHintsText(numHintsBeingPurchased);
        PurchaseID = "HintsPack3";
        CrosswordGrid.comp.setUpFlurryAnalyticsEvent(CrosswordGrid.flurryEvent.FE_HINTS_PURCHASED_ITEM2);
      }

      PlayerProgress.LogHintsPurchase(numHintsBeingPurchased);
      PlayerProgress.AddtolifetimeIAPvalue(Exchange.comp.GetIntegerPriceTierForCoinsPackNumber(whichHintPack));

      CrosswordGrid.comp.setUpFlurryAnalyticsEvent(CrosswordGrid.flurryEvent.FE_PURCHASE_MADE);
    }
  }

}
