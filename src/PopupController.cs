/*
 * Runs a stack of UI popups, one GameObject per WhichPopup value, with PopupObjects[0] as a shared
 * background. AddPopup pushes onto PopupList. The first popup scales in directly, while a later
 * one first shrinks the current top through RemovePopup, which then shows the queued NextPopup.
 * BackPopup pops one entry and ClosePopup collapses the stack to one. RemovePopup hides the
 * background and ends banner suppression in PlayerProgress when one entry is left and nothing is
 * queued.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class PopupController : MonoBehaviour {
    public GameObject[] PopupObjects;
    public GameObject PopupControl;

    public enum WhichPopup {
        Background = 0,
        Settings,
        Store,
        PurchaseResultsOK,
        PurchaseResultsFail,
        PurchaseResultsCancel,
        PurchaseResultsProcessing,
        TimeToNextFreeHint,
        NoMovieAvailable,
        BonusHint,
        DailyReward,
        Mountain,

        Count,
    }

    // singleton
    private static PopupController m_component = null;
    public static PopupController comp {
        get { return m_component; }
    }
    // singleton


    private WhichPopup[] PopupList = new WhichPopup[20];
    /// <summary>
    /// PopupList is the stack of open popups, with room for 20 entries, and PopupIndex is its
    /// count.
    /// </summary>
    private int PopupIndex;

    public bool DoingPopupAnimation;
    /// <summary>
    /// The popup to show once the current remove animation ends, or -1 for none.
    /// </summary>
    int NextPopup = -1;

    public float HelpPollDelay;
    public int UnreadMessageCount;

    public float bounceTime;
    public int bounceCount;

    public bool PulseClimberFlag;
    public int NearSummit;

    void Awake() {
        m_component = this;
    }

    void Start() {
        // Only objects within both the enum range and the array are hidden and centred.
        for (int i = 0; i < (int)WhichPopup.Count; i++) {
            if (i >= PopupObjects.Length)
                continue;

            PopupObjects[i].SetActive(false);
            RectTransform rt = (RectTransform)PopupObjects[i].transform;
            rt.anchoredPosition = new Vector2(0.0f, 0.0f);
        }

        PopupIndex = 0;
    }

    void Update() {
    }

    public void AddPopup(WhichPopup popup) {
        AddPopup(popup, 0.0f);
    }

    public void AddPopup(WhichPopup popup, float delay) {

        PopupControl.SetActive(true);

        PopupList[PopupIndex] = popup;
        PopupIndex += 1;
        NextPopup = -1;

        // The stack was empty before this push, so the popup shows directly. Opening Settings also
        // requests the unread message count unless the more-games view is visible.
        if (PopupIndex == 1) {
            WhichPopup cp = PopupList[PopupIndex - 1];
            PopupObjects[(int)cp].GetComponent<PopupHandler>().Setup(cp, true);
            StartCoroutine(ShowPopup(PopupObjects[(int)cp], delay));

            if (cp == WhichPopup.Settings) {
                if (!Common.MoreGames.IsVisible()) {
                    Common.HS.Instance.RequestUnreadMessagesCount(false);
                }
                HelpPollDelay = 0.0f;
                UnreadMessageCount = 0;
            }
        }
        else {
            // Otherwise the previous top shrinks away first, and RemovePopup then shows the new
            // popup.
            WhichPopup cp = PopupList[PopupIndex - 2];
            NextPopup = (int)PopupList[PopupIndex - 1];
            PopupObjects[(int)cp].GetComponent<PopupHandler>().Setup(cp, false);
            StartCoroutine(RemovePopup(PopupObjects[(int)cp]));
        }
    }

    public void BackPopup() {
        // Needs at least two entries: the top is popped and the one below is queued to reappear.
        int cp = (int)PopupList[PopupIndex - 1];
        PopupIndex--;
        NextPopup = (int)PopupList[PopupIndex - 1];
        PopupObjects[cp].GetComponent<PopupHandler>().Setup((WhichPopup)cp, false);
        StartCoroutine(RemovePopup(PopupObjects[cp]));
    }

    public void ClosePopup() {
        WhichPopup cp = PopupList[PopupIndex - 1];
        // Collapsing to one entry with nothing queued makes RemovePopup hide the background and
        // the controller.
        PopupIndex = 1;
        PopupObjects[(int)cp].GetComponent<PopupHandler>().Setup(cp, false);
        StartCoroutine(RemovePopup(PopupObjects[(int)cp]));
    }

    public void SetAnimFinished() {
    }

    public IEnumerator ShowPopup(GameObject obj, float delay = 0.0f) {

        if (delay > 0.0f) {
            yield return new WaitForSeconds(delay);
        }

        DoingPopupAnimation = true;
        PlayerProgress.SetSuppressBanners(1);

        PopupObjects[0].SetActive(true);

        float ElapsedTime = 0.0f;
        float TotalTime = 0.4f;

        obj.SetActive(true);
        RectTransform rt = (RectTransform)obj.transform;

        while (ElapsedTime < TotalTime) {
            // Scale is a linear ramp plus a half-sine bump over 0.4 seconds. It peaks near 1.1
            // about 70% of the way through, then settles and is forced to exactly 1.
            Vector2 v1 = Vector2.Lerp(Vector2.zero, Vector2.one, ElapsedTime / TotalTime);
            Vector2 v2 = Vector2.one * (Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 0.5f);
            rt.localScale = v1 + v2;
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        rt.localScale = Vector2.one;

        DoingPopupAnimation = false;
    }

    public IEnumerator RemovePopup(GameObject obj) {
        DoingPopupAnimation = true;

        float ElapsedTime = 0.0f;
        float TotalTime = 0.4f;

        RectTransform rt = (RectTransform)obj.transform;
        while (ElapsedTime < TotalTime) {
            Vector2 v1 = Vector2.Lerp(Vector2.one, Vector2.zero, ElapsedTime / TotalTime);
            Vector2 v2 = Vector2.one * (Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 0.5f);
            rt.localScale = v1 + v2;
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        rt.localScale = Vector2.zero;

        obj.SetActive(false);

        if (NextPopup > -1) {
            PopupObjects[NextPopup].GetComponent<PopupHandler>().Setup((WhichPopup)NextPopup, true);
            StartCoroutine(ShowPopup(PopupObjects[NextPopup], 0.0f));

            NextPopup = -1;
        }
        else if (PopupIndex == 1) {
            PopupObjects[0].SetActive(false);
            PopupControl.SetActive(false);

            PopupIndex = 0;
            PlayerProgress.SetSuppressBanners(0);
        }

        // handle ad popup for when next word from an ad it about to slide in (big scroll)
        if (CrosswordGrid.comp.DoingBigScroll == 2) {
            // After any removal, a DoingBigScroll value of 2 is advanced to 1. The BigScroll sound
            // plays only past the first word.
            CrosswordGrid.comp.DoingBigScroll = 1;
            if (PlayerProgress.GetCurrentWord() > 1) {
                Sfx.instance.PlaySFXasTune("BigScroll");
            }
        }

        DoingPopupAnimation = false;
    }

    public bool AreWeDoingPopup() {
        // Reports busy while any popup is stacked or an animation is running.
        if (PopupIndex == 0 && !DoingPopupAnimation)
            return false;

        return true;
    }
}
