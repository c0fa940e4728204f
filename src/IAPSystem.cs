/*
 * Base for platform purchase systems, where the base virtuals do nothing and return false. A
 * subclass starts an operation with the matching _BEGIN helper, which records the current
 * operation and stores the per-call callback. It finishes with _END, which calls the per-call
 * callback, then the static handler that IAPManager assigns, then the ended notification, and
 * finally resets the operation to None. Only one operation is tracked at a time.
 */
using UnityEngine;
using System;

public abstract class IAPSystem : MonoBehaviour
{
  public enum Operation
  {
    None,
    Request,
    Purchase,
    Restore
  }

  /// <summary>
  /// Raised for transactions that arrive while no purchase or restore is in progress, as UnityIAP's
  /// ProcessPurchase does.
  /// </summary>
  public static event         Action<IAP.Transaction> OnOtherTransactionEvent;
  /// <summary>
  /// Static, so these notifications are shared by every IAPSystem instance.
  /// </summary>
  public static Action<Operation> onOperationBegan;
  public static Action<Operation> onOperationEnded;
  public static Action<bool, string, IAP.ProductList> onRequest;
  public static Action<IAP.PurchaseResult, string, IAP.Transaction> onPurchase;
  public static Action<bool, string, IAP.TransactionList> onRestore;

  public Operation            currentOperation { get { return _currentOperation; } }
  public bool                 isOperationInProgress { get { return _currentOperation != Operation.None; } }
  /// <summary>
  /// Compares the exact type, so a class derived from DummyIAP would report false.
  /// </summary>
  public bool                 isDummy { get { return GetType() == typeof(DummyIAP); } }

  public IAPManager.Settings  settings { get; set; }
  /// <summary>
  /// Non-null only between PURCHASE_BEGIN and PURCHASE_END.
  /// </summary>
  public IAP.Product          productBeingPurchased { get; private set; }

  /// <summary>
  /// The BEGIN helpers overwrite this without checking, so subclasses check currentOperation before
  /// beginning, as UnityIAP does.
  /// </summary>
  private Operation           _currentOperation;
  private Action<bool, string, IAP.ProductList> _requestAction;
  private Action<IAP.PurchaseResult, string, IAP.Transaction> _purchaseAction;
  private Action<bool, string, IAP.TransactionList> _restoreAction;

  #region METHODS - OVERRIDE
  protected virtual void Awake() { }
  public virtual void Init(string key) { }
  public virtual bool Request(string[] ids, Action <bool, string, IAP.ProductList> action) { return false; }
  public virtual bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action) { return false; }
  public virtual bool Restore(Action<bool, string, IAP.TransactionList> action) { return false; }
  #endregion

  #region METHODS - INTERNAL
  protected void INIT(string key)
  {
  }

  protected void REQUEST_BEGIN(string[] ids, Action<bool, string, IAP.ProductList> action = null)
  {
    OnOperationBegan(Operation.Request);

    _requestAction = action;
  }

  /// <summary>
  /// The operation is still Request while both callbacks run, so a callback that tries to start
  /// UnityIAP's Request or Purchase is refused by their checks. The reset to None happens only
  /// after the callbacks return.
  /// </summary>
  protected void REQUEST_END(bool success, string error, IAP.ProductList list)
  {
    if (_requestAction != null)
    {
      _requestAction(success, error, list);
    }

    if (onRequest != null)
    {
      onRequest(success, error, list);
    }

    OnOperationEnded(Operation.Request);
  }

  protected void PURCHASE_BEGIN(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action = null)
  {
    OnOperationBegan(Operation.Purchase);

    productBeingPurchased = product;
    _purchaseAction = action;
  }

  protected void PURCHASE_END(IAP.PurchaseResult result, string error, IAP.Transaction transaction)
  {
    if (_purchaseAction != null)
    {
      _purchaseAction(result, error, transaction);
    }

    if (onPurchase != null)
    {
      onPurchase(result, error, transaction);
    }

    // Cleared only after both callbacks, so they can still read the product being purchased.
    productBeingPurchased = null;

    OnOperationEnded(Operation.Purchase);
  }

  protected void RESTORE_BEGIN(Action<bool, string, IAP.TransactionList> action = null)
  {
    OnOperationBegan(Operation.Restore);

    _restoreAction = action;
  }

  protected void RESTORE_END(bool success, string error, IAP.TransactionList list)
  {
    if (_restoreAction != null)
    {
      _restoreAction(success, error, list);
    }

    if (onRestore != null)
    {
      onRestore(success, error, list);
    }

    OnOperationEnded(Operation.Restore);
  }

  protected void OnOtherTransaction(IAP.Transaction transaction)
  {
    if (OnOtherTransactionEvent != null)
    {
      OnOtherTransactionEvent(transaction);
    }
  }
  #endregion

  #region METHODS - PRIVATE

  private void OnOperationBegan(Operation operation)
  {
    _currentOperation = operation;

    if (onOperationBegan != null)
    {
      onOperationBegan(operation);
    }
  }

  /// <summary>
  /// Observers are told before the reset, so during the notification isOperationInProgress is still
  /// true.
  /// </summary>
  private void OnOperationEnded(Operation operation)
  {
    if (onOperationEnded != null)
    {
      onOperationEnded(operation);
    }

    _currentOperation = Operation.None;
  }
  #endregion
}
