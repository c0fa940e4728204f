/*
 * Loads a tab-separated table from the text asset named Exchange into up to ten purchasable
 * entries and answers lookups about them. setupExchange must run before the getters; until then
 * the item count is zero, so each pack lookup returns its default. Hint-pack lookups take a
 * zero-based number counted only over Buy_Hints rows, so a row's position and its pack number can
 * differ. The singleton is set in Awake and reached through comp.
 */
using UnityEngine;
using System;
using System.Security;


public class Exchange : MonoBehaviour {

    private static Exchange m_component = null;

    public struct exchangeData {
        public exchangeType type;
        public string pricetier;
        public string currency;
        public string itemID;
        public int baseamount;
    }

    public enum exchangeType {
        No_Type = 0,
        Buy_Hints,
    }

    private int numItems;

    private int numHintsItems;

    public static Exchange comp {
        get { return m_component; }
    }

	/// <summary>
	/// Fixed capacity of ten; setupExchange writes one slot per line, so a file with more lines
	/// would index past the end.
	/// </summary>
	private exchangeData[] exchangedata =new exchangeData[10];

	void Awake(){	
        m_component = this;
	}

	void Start () {
	}
	
    void Update () {
	}

	/// <summary>
	/// Splits each line on tabs and drops empty fields, so consecutive tabs create no blank
	/// columns. Column 1 is the type, 2 the price tier, 3 the currency, 4 the item ID and 5 the
	/// base amount, and a line with fewer than six fields throws when a missing column is read.
	/// Unknown types are stored as No_Type but still counted in numItems.
	/// </summary>
	public void setupExchange () {
        int k;

        for (k =0; k < 10; k ++) {
            exchangedata[k].type = exchangeType.No_Type;
        }
		bool deleteMe ;

        string fileName = "Exchange";
        string textSting = Data.instance.GetText(fileName);

        Dravevia.TextUtils.LineFilter filter = new Dravevia.TextUtils.LineFilter();
        filter.m_StartsWith.m_Require = new string[] { "#" };
        string[] lines = Dravevia.TextUtils.Lines(textSting, filter);
        numHintsItems = 0;

        int count = 0;
        foreach (string line in lines) {
            string[] linesSplitUp = line.Split(new char[] { '\t' }, StringSplitOptions.RemoveEmptyEntries);

            exchangeType setType = exchangeType.No_Type;
            switch(linesSplitUp[1]) {
                    case "Buy_Hints":
                        setType = exchangeType.Buy_Hints;
                        numHintsItems ++;
                        break;

                    default:
                        break;
            }

            exchangedata[count].type = setType;
            exchangedata[count].pricetier = linesSplitUp[2];
            exchangedata[count].currency = linesSplitUp[3];
            exchangedata[count].itemID = linesSplitUp[4];
            // A base amount that fails to parse leaves the field at 0.
            deleteMe =int.TryParse( linesSplitUp[5], out exchangedata[count].baseamount );

            count ++;
        }
        numItems = count;
    }

    public int HowManyHintsItems() {
        return numHintsItems;
    }

    /// <summary>
    /// With rows Buy_Hints, No_Type, Buy_Hints, num 1 skips the No_Type row and returns the item ID
    /// of row 2. A num past the last pack returns an empty string.
    /// </summary>
    public string GetItemIDForHintsPackNumber(int num) {
        int countHints = 0;
        int i;
        for (i = 0; i < numItems; i++) {
            if(exchangedata[i].type == exchangeType.Buy_Hints) {
                if( countHints == num ) {
                    return exchangedata[i].itemID;
                }
                countHints ++;
            }
        }
        return String.Empty;
    }


    public string GetPriceTierForHintsPackNumber(int num) {
        int countHints = 0;
        int i;
        for (i = 0; i < numItems; i++) {
            if(exchangedata[i].type == exchangeType.Buy_Hints) {
                if( countHints == num ) {
                    return exchangedata[i].pricetier;
                }
                countHints ++;
            }
        }
        return "TIER1";
    }

    /// <summary>
    /// Counts Buy_Hints rows like the hint lookups, then strips the first four characters of the
    /// tier and parses the rest, so 'TIER3' gives 3. With no matching pack, the default 'TIER1'
    /// gives 1. A tier shorter than four characters, or one with a non-numeric tail, throws.
    /// </summary>
    public int GetIntegerPriceTierForCoinsPackNumber(int num) {
        string priceTier = "TIER1";

        int countCoins = 0;
        int i;
        for (i = 0; i < numItems; i++) {
            if(exchangedata[i].type == exchangeType.Buy_Hints) {
                if( countCoins == num ) {
                    priceTier = exchangedata[i].pricetier;
                }
                countCoins ++;
            }
        }
        priceTier = priceTier.Substring(4, priceTier.Length-4);
        return System.Int32.Parse(priceTier);
    }

    public int GetBaseAmountForHintsPackNumber(int num) {

        int countHints = 0;
        int i;
        for (i = 0; i < numItems; i++) {
            if(exchangedata[i].type == exchangeType.Buy_Hints) {
                if( countHints == num ) {
                    return  exchangedata[i].baseamount;
                }
                countHints ++;
            }
        }
        return 0;
    }



    /// <summary>
    /// Returns the base amount of hints pack num, or 0 when there is no such pack.
    /// </summary>
    public int GetHintsForItemNumber( int num ) {
        int itemHints = 0;
        int coinHints = 0 ;
        
        itemHints = comp.GetBaseAmountForHintsPackNumber(num);

        return itemHints;
    }

    public int HowManyItems () {
        return numItems;
    }

     /// <summary>
     /// Indexes the raw table by row, not by hints pack number, so num must be below ten.
     /// </summary>
     public string GetItemID (int num){
     	return exchangedata[num].itemID;
     }

     /// <summary>
     /// Scans the first HowManyItems entries of Purchases.comp.allProducts for an id equal to ID.
     /// No match also returns 0, the same result as a match at index 0.
     /// </summary>
     public int getProductNumInList (string ID) {
     	int i;
		for (i = 0; i < this.HowManyItems(); i++) {
            if (ID == Purchases.comp.allProducts[i].id){
            	return i;
            }
		}
		return 0;
     }
    

}
