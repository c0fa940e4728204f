using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

/// <summary>
/// Bridges Unity Purchasing to IAPSystem; products load once, during Request.
/// </summary>
public class UnityIAP : IAPSystem, IStoreListener
{
  class         UnityReceipt
  {
    public      String Store;
    public      String TransactionID;
    public      String Payload;
  }

  class         GooglePayload
  {
    public      string json;
    public      string signature;
  }

  ConfigurationBuilder  builder;
  IStoreController      controller;
  IExtensionProvider    extensions;
  /// <summary>
  /// Ids listed here register as NonConsumable and all others as Consumable, so SetNonConsumableId
  /// must run before Request.
  /// </summary>
  List<string>          nonConsumableIds = new List<string>();
  IAP.TransactionList   transactionsToRestore;
  bool                  canMakePayments = true;

  #region UNITY
  protected override void Awake()
  {
    base.Awake();
  }
  #endregion

  #region METHODS - OVERRIDE
  public override void Init(string key = null)
  {
    INIT(key);

    builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
  }
  #endregion

  #region METHODS - EXTERNAL
  public void SetNonConsumableId(string id)
  {
    if (nonConsumableIds.Contains(id) == false)
    {
      nonConsumableIds.Add(id);
    }
  }

  public override bool Request(string[] ids, Action<bool, string, IAP.ProductList> action = null)
  {
    if (currentOperation != Operation.None)
    {
      return false;
    }

    // Once initialization succeeds, controller is set and every later Request returns false; after
    // a failure it stays null, so Request can run again.
    if (controller != null)
    {
      return false;
    }

    REQUEST_BEGIN(ids, action);

    // Important: This moment, the OnInitialize event will be sent as soon as all product listed in their ID tables were succesfully retrieved from the right place.
    // Which is either Apple servers, Google Play Store in case we are in publish mode, or a XML config file in Test mode.
    foreach(string id in ids)
    {
      ProductType productType = ProductType.Consumable;
      if (nonConsumableIds.Contains(id))
      {
        productType = ProductType.NonConsumable;
      }
      // The builder keeps products from earlier calls, so a repeat Request adds to the same set.
      builder.AddProduct(id, productType);
    }
    
    UnityPurchasing.Initialize(this, builder);
    return true;
  }
  
  public override bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action = null)
  {
    if (currentOperation != Operation.None)
    {
      return false;
    }

    if (controller == null)
    {
      return false;
    }

    if (!canMakePayments)
    {
      return false;
    }

    PURCHASE_BEGIN(product, action);
    
    controller.InitiatePurchase(product.id, "my_payload");
    return true;
  }

  public override bool Restore(Action<bool, string, IAP.TransactionList> action = null)
  {
    // Don't know how this would work given that loading happens in Request() for Unity
    // Much easier to handle restore in the ProcessPurchase() method
    return false;
  }
  #endregion

  #region METHODS - INTERNAL
  #endregion

  #region METHODS - STOREKIT & GOOGLE
  // 21. UnityPurchasing will call this method after UnityPurchasing.Initialize(). We store the controller and extensions provided here.
  // As well at this moment the store's product metadata are provided.
  // Conversely, if no product ids had been provided (or all are invalid, which is the case from time to time)
  // via the AddProduct method before calling Initialize(), this method is not called.
  void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions)
  {
    this.controller = controller;
    this.extensions = extensions;
    
    // Zero products still count as a failed request, reported with the error "No products".
    if (controller.products.all.Length > 0)
    {
      IAP.ProductList productList = new IAP.ProductList();
      foreach (Product unityProduct in controller.products.all)
      {
        IAP.Product product = new IAP.Product();
        product.id = unityProduct.definition.id;
        
        // Takes the first character of the localized price, e.g. "$0.99" gives "$"; an empty
        // string makes Substring throw.
        product.currencySymbol = unityProduct.metadata.localizedPriceString.Substring(0,1);
        product.currencyCode = unityProduct.metadata.isoCurrencyCode;
        product.description = unityProduct.metadata.localizedDescription;
        // Formats the decimal with the current culture, so the separator varies by device.
        product.price = unityProduct.metadata.localizedPrice.ToString();
        product.title = unityProduct.metadata.localizedTitle;
        product.formattedPrice = unityProduct.metadata.localizedPriceString;
        product.isConsumable = unityProduct.definition.type == ProductType.Consumable;
        
        productList.Add(product);
      }
      REQUEST_END (true, string.Empty, productList);
    }
    else
    {
      REQUEST_END (false, "No products", null);
    }
  }

  // * You never call this method. It will be automatically called by Unity Purchasing If for any reason the initialization becomes failed.
  // 22. This method will be triggered when there is an error.
  void IStoreListener.OnInitializeFailed(InitializationFailureReason error)
  {
    REQUEST_END (false, error.ToString(), null);
  }

  // 23. This method will be triggered when failed/cancelled purchases occur.
  void IStoreListener.OnPurchaseFailed(Product product, PurchaseFailureReason reason)
  {
    // Failures that arrive outside a purchase are dropped without any callback.
    if (currentOperation == Operation.Purchase)
    {
      IAP.PurchaseResult result = IAP.PurchaseResult.Failed;
      if (reason == PurchaseFailureReason.UserCancelled)
      {
        result = IAP.PurchaseResult.Cancelled;
      }

      PURCHASE_END(result, reason.ToString(), null);
    }
  }
  
  // 27. The Application calls the controller's InitiatePurchase method to start the In-App Purchase. After OnPurchaseComplete or
  // OnPurchaseFailed has been called, Unity Purchasing will wait for a
  // confirmation from Application(so it can sync with store and check if there is something unfinished purchases).
  // Application only need to call this when they finished delivering the product. If the product is a subscription, Application need to check for the subscription expire date.
  PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs e)
  {
    IAP.Transaction transaction = new IAP.Transaction();
    transaction.productId = e.purchasedProduct.definition.id;
    transaction.transactionId = e.purchasedProduct.transactionID;
    // Always 1; the store's quantity is not read.
    transaction.quantity = 1;
    transaction.receipt = e.purchasedProduct.receipt;

    // The receipt is JSON whose Payload field is itself JSON; JsonUtility fills only fields with
    // matching names and leaves the rest null.
    UnityReceipt unityReceipt = JsonUtility.FromJson<UnityReceipt>(transaction.receipt);
    GooglePayload googlePayload = JsonUtility.FromJson<GooglePayload>(unityReceipt.Payload);
    transaction.purchaseData = googlePayload.json;
    transaction.signature = googlePayload.signature;

   // A purchase in progress completes the operation; otherwise the transaction goes to the restore
   // list or to OnOtherTransactionEvent.
   if (currentOperation == Operation.Purchase)
    {
      PURCHASE_END(IAP.PurchaseResult.Succeeded, string.Empty, transaction);
    }
    else if (currentOperation == Operation.Restore)
    {
      transactionsToRestore.Add(transaction);
    }
    else
    {
      OnOtherTransaction(transaction);
    }

    // Complete is returned on every path, so Unity Purchasing treats each delivery as finished and
    // does not send it again.
    return PurchaseProcessingResult.Complete;
  }
  #endregion
}
