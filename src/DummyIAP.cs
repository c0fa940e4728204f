/*
 * IAPManager adds this system when the platform settings are disabled. Every call returns false at
 * once, never invokes its callback, and starts no operation.
 */
using System;

public class DummyIAP : IAPSystem
{
  public override void Init(string key = null) {}	
  public override bool Request(string[] ids, Action <bool, string, IAP.ProductList> action = null) { return false; }
  public override bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action = null) { return false; }
  public override bool Restore(Action<bool, string, IAP.TransactionList> action = null) { return false; }
}
