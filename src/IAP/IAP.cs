/*
 * Plain data types that purchase systems fill and hand to callbacks: store listings, completed
 * transactions, and list types whose ToString joins the ToString of each item.
 */
using System.Collections.Generic;

namespace IAP
{
  public enum PurchaseResult
  {
    Succeeded,
    Failed,
    Cancelled
  }

  public class Product
  {
    public string id;
    public string title;
    public string description;
    public string price;
    public string currencySymbol;
    public string currencyCode;
    public string formattedPrice;
    /// <summary>
    /// Nullable, so "unknown" can be told apart from false; a null value prints as empty in
    /// ToString.
    /// </summary>
    public bool? isConsumable;

    public override string ToString()
    {
      return string.Format("[IAP.Product {0} {1} {2} {3} {4} {5} {6} {7}]", id, title, description, price, currencySymbol, currencyCode, formattedPrice, isConsumable);
    }
  }

  public class ProductList : List<Product>
  {
    public override string ToString()
    {
      string text = "[IAP.ProductList";
      foreach (Product product in this)
      {
        // Each item is padded with a space on both sides, so two items print with two spaces
        // between them, e.g. "[IAP.ProductList [a]  [b] ]".
        text += string.Format(" {0} ", product);
      }
      text += "]";
      return text;
    }
  }

  public class Transaction
  {
    public string productId;
    public string transactionId;
    public string receipt;
    public string purchaseData;
    public string signature;
    public int quantity;

    public override string ToString()
    {
      // Only four of the six fields are printed; purchaseData and signature are left out.
      return string.Format("[IAP.Transaction {0} {1} {2} {3}]", productId, transactionId, receipt, quantity);
    }
  }

  public class TransactionList : List<Transaction>
  {
    public override string ToString()
    {
      string text = "[IAP.TransactionList";
      foreach (Transaction transaction in this)
      {
        text += string.Format(" {0} ", transaction);
      }
      text += "]";
      return text;
    }
  }
}
