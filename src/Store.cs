/*
 * Fills the store popup's four buttons: three hint packs, whose amounts and item ids come from
 * Exchange and whose prices come from the product list in Purchases, and a free hint earned by
 * watching an advert. When products have not loaded, the three packs show as unavailable with
 * dashed prices. The text is rebuilt on Setup and again every frame in Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class Store : PopupHandler
{
	public Text StoreButton1AmountText = null;
	public Text StoreButton1ExtraText = null;
	public Text StoreButton2AmountText = null;
	public Text StoreButton3AmountText = null;
	public Text StoreButton4AmountText = null;
	public Text StoreButton1CostText = null;
	public Text StoreButton2CostText = null;
	public Text StoreButton3CostText = null;
	public Text StoreButton4CostText = null;
	public Text StoreButton1FreeText = null;
	public Text StoreButton2FreeText = null;

	// Use this for initialization
	void Start()
    {
	}

	void Update()
	{
		// Rebuilding every frame picks up products that load while the popup is open and keeps the
		// advert countdown string ticking.
		SetButtonText();
	}
	
    public override void Setup(PopupController.WhichPopup whichPopup, bool comingOn)
	{
		SetButtonText();
	}
	
	void SetButtonText()
    {
		if (Purchases.comp.doWeHaveOurProducts() == true)
		{
			// A stored value of 1 means adverts are already removed, so pack one no longer
			// advertises that bonus.
			if (PlayerProgress.GetNoAdverts() == 1)
            {
				StoreButton1ExtraText.text = "";
            }
			else
            {
				StoreButton1ExtraText.text = Dravevia.TextHandler.GetString("andremoveadbarMess");
            }

            int amt = Exchange.comp.GetBaseAmountForHintsPackNumber(0);
            StoreButton1AmountText.text = "" + amt + " " + Dravevia.TextHandler.GetString("hintsMess");

            amt = Exchange.comp.GetBaseAmountForHintsPackNumber(1);
            StoreButton2AmountText.text = "" + amt + " " + Dravevia.TextHandler.GetString("hintsMess");

            amt = Exchange.comp.GetBaseAmountForHintsPackNumber(2);
            StoreButton3AmountText.text = "" + amt + " " + Dravevia.TextHandler.GetString("hintsMess");
           
            string formattedPriceStr = "";

			string itemStr = Exchange.comp.GetItemIDForHintsPackNumber(0);
            // Linear search for the product whose id matches the pack's item id; the first match
            // supplies the store's formatted price and ends the loop.
            for (int i = 0 ; i < Exchange.comp.HowManyItems() ; i++)
            {
				if (itemStr == Purchases.comp.allProducts[i].id)
                {
					formattedPriceStr = Purchases.comp.allProducts[i].formattedPrice;
					break;
                }
            }
			StoreButton1CostText.text = formattedPriceStr;

			itemStr = Exchange.comp.GetItemIDForHintsPackNumber(1);
            for (int i = 0 ; i < Exchange.comp.HowManyItems() ; i++)
            {
				if (itemStr == Purchases.comp.allProducts[i].id)
                {
					formattedPriceStr = Purchases.comp.allProducts[i].formattedPrice;
					break;
                }
            }
			StoreButton2CostText.text = formattedPriceStr;

			itemStr = Exchange.comp.GetItemIDForHintsPackNumber(2);
            for (int i = 0 ; i < Exchange.comp.HowManyItems() ; i++)
            {
				if (itemStr == Purchases.comp.allProducts[i].id)
                {
					formattedPriceStr = Purchases.comp.allProducts[i].formattedPrice;
					break;
                }
            }
			StoreButton3CostText.text = formattedPriceStr;

			StoreButton1FreeText.text = Dravevia.TextHandler.GetString("33freeMess");
			StoreButton2FreeText.text = Dravevia.TextHandler.GetString("7freeMess");
			// Button four does not depend on store products, so it is set in both branches.
			SetButton4Text();
        }
		else
        {
			// Pack one's extra line is cleared so that no bonus is offered for an unavailable
			// pack.
			StoreButton1ExtraText.text = "";
			StoreButton1AmountText.text = Dravevia.TextHandler.GetString("unavailableMess");
			StoreButton2AmountText.text = Dravevia.TextHandler.GetString("unavailableMess");
			StoreButton3AmountText.text = Dravevia.TextHandler.GetString("unavailableMess");
			StoreButton1CostText.text = "---";
			StoreButton2CostText.text = "---";
			StoreButton3CostText.text = "---";
			StoreButton1FreeText.text = "";
			StoreButton2FreeText.text = "";
			SetButton4Text();
        }
    }

	void SetButton4Text()
	{
		StoreButton4AmountText.text = Dravevia.TextHandler.GetString("onefreehintMess");
	
		// When no advert can be shown yet, the button shows the remaining wait time from
		// CrosswordGrid instead.
		if (CrosswordGrid.comp.CanShowAMovieFlag == true)
		{
			StoreButton4CostText.text = Dravevia.TextHandler.GetString("watchanadvertMess");
		}
		else
		{
			StoreButton4CostText.text = CrosswordGrid.comp.TimeLeftToAllowMovieString;
		}
	}
}
