/*
 * Fills one shared popup panel for purchase results, the time until the next free hint, and the
 * no-movie message. Setup resets both texts to the failure message with the info and amount texts
 * visible, then overrides them for each WhichPopup value. Values not in the switch keep the
 * failure text. While the TimeToNextFreeHint popup is set, Update re-reads the movie countdown
 * every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using Dravevia;

public class PurchaseInfo : PopupHandler {
    public Text InfoText;
    public Text AmountText;
    public Text NoMovieAvailableText;

    private PopupController.WhichPopup Popup;

    void Start() {

    }

    void Update() {
        // Refreshes every frame, so the countdown ticks and switches to the watch-now text once a
        // movie can be shown.
        if (Popup == PopupController.WhichPopup.TimeToNextFreeHint) {
            if (CrosswordGrid.comp.CanShowAMovieFlag) {
                AmountText.text = TextHandler.GetString("watchnowMess");
            }
            else {
                AmountText.text = CrosswordGrid.comp.TimeLeftToAllowMovieString;
            }
        }
    }

    public override void Setup(PopupController.WhichPopup whichPopup, bool comingOn) {
        Popup = whichPopup;

        // Defaults are set before the switch, so text and visibility from a previous popup never
        // carry over.
        InfoText.text = TextHandler.GetString("purchasefailedMess");
        AmountText.text = string.Empty;

        InfoText.gameObject.SetActive(true);
        AmountText.gameObject.SetActive(true);
        NoMovieAvailableText.gameObject.SetActive(false);
        switch (whichPopup) {
            case PopupController.WhichPopup.PurchaseResultsFail:
                InfoText.text = TextHandler.GetString("purchasefailedMess");
                AmountText.text = string.Empty;
                break;
            case PopupController.WhichPopup.PurchaseResultsProcessing:
                InfoText.text = TextHandler.GetString("purchaseprocessingMess");
                AmountText.text = string.Empty;
                break;
            case PopupController.WhichPopup.PurchaseResultsCancel:
                InfoText.text = TextHandler.GetString("purchasecancelledMess");
                AmountText.text = string.Empty;
                break;
            case PopupController.WhichPopup.PurchaseResultsOK:
                InfoText.text = TextHandler.GetString("youpurchasedMess");
                // Shows the number of hints in the current purchase followed by the localised
                // hints word.
                AmountText.text = string.Empty + Purchases.comp.numHintsBeingPurchased + " " + TextHandler.GetString("hintsMess");
                break;
            case PopupController.WhichPopup.TimeToNextFreeHint:
                InfoText.text = TextHandler.GetString("nexthintavailableMess");
                if (CrosswordGrid.comp.CanShowAMovieFlag) {
                    AmountText.text = TextHandler.GetString("watchnowMess");
                }
                else {
                    AmountText.text = CrosswordGrid.comp.TimeLeftToAllowMovieString;
                }
                break;
            case PopupController.WhichPopup.NoMovieAvailable:
                // Only this case hides the info and amount texts and shows the dedicated message
                // instead.
                InfoText.gameObject.SetActive(false);
                AmountText.gameObject.SetActive(false);
                NoMovieAvailableText.gameObject.SetActive(true);
                NoMovieAvailableText.text = TextHandler.GetString("noMoviesAvailableMess");
                break;
        }
    }
}
