/*
 * Holds static Unity coroutines that animate UI elements by interpolating RectTransform position,
 * scale and rotation and Image or Text colour each frame. Each routine advances a local
 * elapsed-time counter by Time.deltaTime, yields WaitForEndOfFrame between steps, and after its
 * loop sets the values it cares about to their final state, since the last frame rarely lands
 * exactly on the end time. Because the routines are static IEnumerators, a MonoBehaviour has to
 * run them with StartCoroutine. Several of them read or set shared fields on PopupController.comp
 * and CrosswordGrid.comp, such as NearSummit, PulseClimberFlag, bounceCount and NextLevelStatus,
 * when they reach a given point.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

using UnityEngine.PostProcessing;

using Dravevia;

/// <summary>
/// A MonoBehaviour with no instance state: every member shown is a public static coroutine.
/// </summary>
public class Animations : MonoBehaviour
{
    /// <summary>
    /// Pans and scales Obj from ZoomedOutData to ZoomedInData over 2 seconds. Each array is read as
    /// x, y and one uniform scale. In the second second it fades the background, the tiles of the
    /// current mountain and FadeMarker's image and child text from opaque white to transparent.
    /// </summary>
    public static IEnumerator ZoomMountain(GameObject Obj, float[] ZoomedOutData, float[] ZoomedInData, GameObject BackgroundObj, int currentMountain, GameObject[] MountainTiles, int[] WhichMountain, GameObject FadeMarker, float delay)
    {
        float ElapsedTime = 0;
        float TotalTime = 2.0f;
        // The cast needs Obj to carry a RectTransform; a plain Transform throws
        // InvalidCastException.
        RectTransform rt = (RectTransform)Obj.transform;
        Vector2 vectorStart;
        vectorStart.x = ZoomedOutData[0];
        vectorStart.y = ZoomedOutData[1];
        Vector2 vectorEnd;
        vectorEnd.x = ZoomedInData[0];
        vectorEnd.y = ZoomedInData[1];
        Vector2 vectorScaleStart;
        vectorScaleStart.x = ZoomedOutData[2];
        vectorScaleStart.y = ZoomedOutData[2];
        Vector2 vectorScaleEnd;
        vectorScaleEnd.x = ZoomedInData[2];
        vectorScaleEnd.y = ZoomedInData[2];

        Color colStart = Color.white;
        Color colEnd = Color.white;
        colEnd.a = 0.0f;

        // The delay comes before any movement, so ElapsedTime only starts counting once the wait
        // is over.
        if (delay > 0.0f)
        {
            yield return new WaitForSeconds(delay);
        }

        while (ElapsedTime < TotalTime)
        {
            rt.anchoredPosition = Vector2.Lerp(vectorStart, vectorEnd, (ElapsedTime / TotalTime));
            rt.localScale = Vector2.Lerp(vectorScaleStart, vectorScaleEnd, (ElapsedTime / TotalTime));

            // Fading only starts at the halfway point. The fade factor rescales the second half to
            // 0..1, e.g. at ElapsedTime 1.5 it is (1.5 - 1) / 1 = 0.5, giving alpha 0.5.
            if (ElapsedTime > TotalTime / 2.0f)
            {
                Image img = BackgroundObj.GetComponent<Image>();
                img.color = Color.Lerp(colStart, colEnd, (ElapsedTime - (TotalTime / 2.0f)) / (TotalTime / 2.0f));

                // Scans a fixed 187 entries, so MountainTiles and WhichMountain must each hold at
                // least 187 elements. A tile is faded when its WhichMountain value equals
                // currentMountain + 1.
                for (int count = 0; count < 187; count++)
                {
                    if ((currentMountain + 1) == WhichMountain[count])
                    {
                        img = MountainTiles[count].GetComponent<Image>();
                        img.color = Color.Lerp(colStart, colEnd, (ElapsedTime - (TotalTime / 2.0f)) / (TotalTime / 2.0f));
                    }
                }

                img = FadeMarker.GetComponent<Image>();
                img.color = Color.Lerp(colStart, colEnd, (ElapsedTime - (TotalTime / 2.0f)) / (TotalTime / 2.0f));
                Text txt = FadeMarker.GetComponentInChildren<Text>();
                txt.color = Color.Lerp(colStart, colEnd, (ElapsedTime - (TotalTime / 2.0f)) / (TotalTime / 2.0f));
            }

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // Position, scale and the background colour are set to their end values here. Tile and
        // marker colours keep the value from the last frame.
        rt.anchoredPosition = vectorEnd;
        rt.localScale = vectorScaleEnd;
        Image newImg = BackgroundObj.GetComponent<Image>();
        newImg.color = colEnd;
        yield break;
    }

    /// <summary>
    /// Pans and scales Obj between two zoomed-in settings over 2 seconds. The tiles of mountain
    /// currentMountain + 1 and FadeMarker fade in while FadeMarker2 fades out, all on the same
    /// linear timeline.
    /// </summary>
    public static IEnumerator NewPeak(GameObject Obj, GameObject[] MountainTiles, int[] WhichMountain, int currentMountain, float[] ZoomedInData, float[] ZoomedInData2, GameObject FadeMarker, GameObject FadeMarker2)
    {
        float ElapsedTime = 0;
        float TotalTime = 2.0f;
        RectTransform rt = (RectTransform)Obj.transform;
        Vector2 vectorStart;
        vectorStart.x = ZoomedInData[0];
        vectorStart.y = ZoomedInData[1];
        Vector2 vectorEnd;
        vectorEnd.x = ZoomedInData2[0];
        vectorEnd.y = ZoomedInData2[1];
        Vector2 vectorScaleStart;
        vectorScaleStart.x = ZoomedInData[2];
        vectorScaleStart.y = ZoomedInData[2];
        Vector2 vectorScaleEnd;
        vectorScaleEnd.x = ZoomedInData2[2];
        vectorScaleEnd.y = ZoomedInData2[2];

        Color colStart = Color.white;
        Color colEnd = Color.white;

        // colStart is transparent white, so Lerp(colStart, colEnd) fades in. The reversed
        // arguments used for FadeMarker2 fade it out.
        colStart.a = 0.0f;

        while (ElapsedTime < TotalTime)
        {
            rt.anchoredPosition = Vector2.Lerp(vectorStart, vectorEnd, (ElapsedTime / TotalTime));
            rt.localScale = Vector2.Lerp(vectorScaleStart, vectorScaleEnd, (ElapsedTime / TotalTime));

            for (int count = 0; count < 187; count++)
            {
                if ((currentMountain + 1) == WhichMountain[count])
                {
                    Image img = MountainTiles[count].GetComponent<Image>();
                    img.color = Color.Lerp(colStart, colEnd, (ElapsedTime / TotalTime));
                }
            }

            Image pic = FadeMarker.GetComponent<Image>();
            pic.color = Color.Lerp(colStart, colEnd, (ElapsedTime / TotalTime));
            Text txt = FadeMarker.GetComponentInChildren<Text>();
            txt.color = Color.Lerp(colStart, colEnd, (ElapsedTime / TotalTime));
            pic = FadeMarker2.GetComponent<Image>();
            pic.color = Color.Lerp(colEnd, colStart, (ElapsedTime / TotalTime));
            txt = FadeMarker2.GetComponentInChildren<Text>();
            txt.color = Color.Lerp(colEnd, colStart, (ElapsedTime / TotalTime));

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rt.anchoredPosition = vectorEnd;
        rt.localScale = vectorScaleEnd;
        yield break;
    }

    /// <summary>
    /// Activates Obj and drops it 100 units down onto its current anchored position over 1 second
    /// while fading its Image and the given Text in. It then waits half a second and advances
    /// NearSummit to 3.
    /// </summary>
    public static IEnumerator ShowFlag(GameObject Obj, Text text)
    {
        float ElapsedTime = 0;
        float TotalTime = 1.0f;
        Obj.SetActive(true);
        RectTransform rt = (RectTransform)Obj.transform;
        Vector2 vectorStart, vectorEnd;
        // The resting position is whatever anchoredPosition Obj has on entry. The start point is
        // 100 units above it.
        vectorStart = vectorEnd = rt.anchoredPosition;
        vectorStart.y += 100;

        Color colStart = Color.white;
        Color colEnd = Color.white;
        colStart.a = 0.0f;
        Image pic = Obj.GetComponent<Image>();
        // The text keeps its own RGB. Only its alpha is animated, from 0 to the alpha it had on
        // entry.
        Color startColor = text.color;
        startColor.a = 0.0f;
        Color endColor = text.color;

        while (ElapsedTime < TotalTime)
        {
            rt.anchoredPosition = Vector2.Lerp(vectorStart, vectorEnd, (ElapsedTime / TotalTime));
            pic.color = Color.Lerp(colStart, colEnd, (ElapsedTime / TotalTime));
            text.color = Color.Lerp(startColor, endColor, (ElapsedTime / TotalTime));

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rt.anchoredPosition = vectorEnd;
        pic.color = colEnd;
        text.color = endColor;

        yield return new WaitForSeconds(0.5f);

        // Set only after the flag is fully shown and the extra 0.5 s pause has passed.
        // ClimbMountain is what moves NearSummit from 1 to 2.
        PopupController.comp.NearSummit = 3;

        yield break;
    }

    /// <summary>
    /// After a 0.75 s pause, moves Climber from StartClimberPos to EndClimberPos over 1.5 seconds
    /// along a path that bows sideways. When it arrives it raises PulseClimberFlag and, if
    /// NearSummit is 1, advances it.
    /// </summary>
    public static IEnumerator ClimbMountain(Vector2 StartClimberPos, Vector2 EndClimberPos, GameObject Climber, int currentMountain)
{
    float ElapsedTime = 0;
    float TotalTime = 1.5f;
    RectTransform rt = (RectTransform)Climber.transform;

    // The side depends on the parity of currentMountain. Even shifts both points 150 left, odd
    // shifts them 145 right, and both lift them 45. E.g. an even mountain with start (0, 0) climbs
    // from (-150, 45).
    if (currentMountain % 2 == 0)
    {
        StartClimberPos.x += -150;
        StartClimberPos.y += 45;
        EndClimberPos.x += -150;
        EndClimberPos.y += 45;
    }
    else
    {
        StartClimberPos.x += 145;
        StartClimberPos.y += 45;
        EndClimberPos.x += 145;
        EndClimberPos.y += 45;
    }

    yield return new WaitForSeconds(0.75f);

    while (ElapsedTime < TotalTime)
    {
        // sin(pi * t) * 50 is 0 at both ends and 50 at t = 0.5, so the climber bows out by up to
        // 50 units mid-climb. Even mountains bow further left and odd ones further right, matching
        // the offset above.
        float x = Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 50;
        Vector2 v2 = Vector2.Lerp(StartClimberPos, EndClimberPos, (ElapsedTime / TotalTime));
        if (currentMountain % 2 == 0)
        {
            v2.x -= x;
        }
        else
        {
            v2.x += x;
        }
        rt.anchoredPosition = v2;

        ElapsedTime += Time.deltaTime;
        yield return new WaitForEndOfFrame();
    }

    // Lands exactly on the offset end point. The sine term is already 0 there, so this only
    // removes the last frame's drift.
    rt.anchoredPosition = EndClimberPos;

    PopupController.comp.PulseClimberFlag = true;

    // NearSummit is only stepped from 1 to 2 here, and the ReachedPeak sound is tied to that step.
    // Any other value is left as it is.
    if (PopupController.comp.NearSummit == 1)
    {
        PopupController.comp.NearSummit = 2;

        Sfx.instance.Play("ReachedPeak");
        Sfx.instance.Play("ReachedPeak");
        Sfx.instance.Play("ReachedPeak");
    }

    yield break;
}

/// <summary>
/// Scales Obj up to 1.5 times its entry scale and back over 0.75 seconds along a half sine. It then
/// restores the captured scale and sets PulseClimberFlag.
/// </summary>
public static IEnumerator PulseClimber(GameObject Obj)
{
    float ElapsedTime = 0;
    float TotalTime = 0.75f;

    RectTransform rt = (RectTransform)Obj.transform;

    Vector3 v1 = rt.localScale;

    while (ElapsedTime < TotalTime)
    {
        // Factor = 1 + 0.5 * sin(pi * t). E.g. at ElapsedTime 0.375, t = 0.5, so the scale is 1.5
        // times v1.
        rt.localScale = v1 * ((Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 0.5f) + 1.0f);

        ElapsedTime += Time.deltaTime;
        yield return new WaitForEndOfFrame();
    }

    rt.localScale = v1;
    PopupController.comp.PulseClimberFlag = true;
    yield break;
}

/// <summary>
/// After an optional delay, activates block and grows it from scale 0 to 1 over 0.4 seconds. At the
/// same time it rotates from -60 degrees to 0 and fades alpha from 0 to 1, keeping the Image's RGB.
/// </summary>
public static IEnumerator revealError(Image block, float delay = 0.0f)
{
    float ElapsedTime = 0;
    float TotalTime = 0.4f;
    RectTransform rt = (RectTransform)block.gameObject.transform;

    if (delay > 0.0f)
    {
        yield return new WaitForSeconds(delay);
    }

    Vector3 rotation = Vector3.zero;
    rotation.z = -60;
    block.gameObject.SetActive(true);
    Color c = block.color;

    while (ElapsedTime < TotalTime)
    {
        float f;

        // The x of a lerp from (0, 0) to (1, 1) is just t, so alpha equals the linear progress.
        // E.g. at 0.1 s, t = 0.25 and alpha = 0.25.
        f = Vector2.Lerp(Vector2.zero, Vector2.one, (ElapsedTime / TotalTime)).x;
        c.a = f;
        block.color = c;
        rt.localScale = Vector2.Lerp(Vector2.zero, Vector2.one, (ElapsedTime / TotalTime));
        rt.localEulerAngles = Vector3.Lerp(rotation, Vector3.zero, (ElapsedTime / TotalTime));

        ElapsedTime += Time.deltaTime;
        yield return new WaitForEndOfFrame();
    }

    // Scale and rotation are set to their end values. The alpha keeps the value from the last
    // frame.
    rt.localScale = Vector2.one;
    rt.localEulerAngles = Vector3.zero;
    yield break;
}

/// <summary>
/// The reverse of revealError over 0.3 seconds. It shrinks from the current scale to zero, turns
/// from 0 to -60 degrees and fades alpha from 1 to 0, then deactivates the block.
/// </summary>
public static IEnumerator hideError(Image block, float delay = 0.0f)
{
    float ElapsedTime = 0;
    float TotalTime = 0.3f;

    if (delay > 0.0f)
    {
        yield return new WaitForSeconds(delay);
    }

    Vector3 rotation = Vector3.zero;
    rotation.z = -60;
    RectTransform rt = (RectTransform)block.gameObject.transform;
    // Captured after the delay, so the shrink starts from whatever size the block has then. A
    // block that is only partly revealed shrinks without jumping to full size first.
    Vector2 startScale = rt.localScale;
    Color c = block.color;

    while (ElapsedTime < TotalTime)
    {
        float f;

        // Alpha always starts at 1 here, whatever alpha the Image had before.
        f = Vector2.Lerp(Vector2.one, Vector2.zero, (ElapsedTime / TotalTime)).x;
        c.a = f;
        block.color = c;
        rt.localScale = Vector2.Lerp(startScale, Vector2.zero, (ElapsedTime / TotalTime));
        rt.localEulerAngles = Vector3.Lerp(Vector3.zero, rotation, (ElapsedTime / TotalTime));

        ElapsedTime += Time.deltaTime;
        yield return new WaitForEndOfFrame();
    }

    rt.localScale = Vector2.zero;
    rt.localEulerAngles = rotation;
    // Deactivating last leaves the block at scale zero and -60 degrees. revealError re-activates
    // it and starts from those same values.
    block.gameObject.SetActive(false);
    yield break;
}


    /// <summary>
    /// Slides text sideways from x 0 to x 1536 at y 250 over 0.4 seconds, swaps in the clue of the
    /// player's current word, then slides it back over another 0.4 seconds.
    /// </summary>
    public static IEnumerator ChangeClueText(Text text)
    {
        float ElapsedTime = 0;
        float TotalTime = 0.4f;
        RectTransform rt = (RectTransform)text.gameObject.transform;

        // Fixed positions: the text's previous anchored position is ignored, and it always ends at
        // (0, 250).
        Vector2 v1 = new Vector2(0, 250);
        Vector2 v2 = new Vector2(1536, 250);

        while (ElapsedTime < TotalTime)
        {
            rt.anchoredPosition = Vector2.Lerp(v1, v2, (ElapsedTime / TotalTime));
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // The new clue is read only after the outward slide, while the text sits at x 1536.
        int currentWord = PlayerProgress.GetCurrentWord();
        GoWordClue clue = CrosswordGrid.comp.goData.GetWordClue(currentWord);
        text.text = clue.Clue;

        ElapsedTime = 0;

        while (ElapsedTime < TotalTime)
        {
            rt.anchoredPosition = Vector2.Lerp(v2, v1, (ElapsedTime / TotalTime));
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rt.anchoredPosition = v1;
        yield break;
    }

    /// <summary>
    /// Collapses the first 12 selection letters, asks CrosswordGrid to lay out the next clue's
    /// letters, then grows them back, 0.4 seconds each way. The list needs at least 12 entries or
    /// indexing throws.
    /// </summary>
    public static IEnumerator ChangeSelectionLetters(List<CrosswordSelectionLetter> SelectionLetterList)
    {
        float ElapsedTime = 0;
        float TotalTime = 0.4f;

        while (ElapsedTime < TotalTime)
        {
            for (int count = 0; count < 12; count++)
            {
                CrosswordSelectionLetter cnl = SelectionLetterList[count];
                RectTransform rt;
                rt = (RectTransform)cnl.gameObject.transform;

                Vector2 v1, v2;

                v1 = Vector2.Lerp(Vector2.one, Vector2.zero, (ElapsedTime / TotalTime));
                // Scale = lerp(1, 0, t) + 0.5 * sin(pi * t). E.g. at t = 0.25 that is 0.75 + 0.35
                // = 1.10, so letters swell slightly before shrinking toward 0.
                v2 = Vector2.one * ((Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 0.5f));

                rt.localScale = v1 + v2;
            }

            ElapsedTime += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        // Runs between the two phases, when every letter is near scale 0, so the swap of letter
        // content happens while they are nearly invisible.
        CrosswordGrid.comp.SetUpNextClueSelectionLetters(false);

        ElapsedTime = 0;

        while (ElapsedTime < TotalTime)
        {
            for (int count = 0; count < 12; count++)
            {
                CrosswordSelectionLetter cnl = SelectionLetterList[count];
                RectTransform rt;
                rt = (RectTransform)cnl.gameObject.transform;

                Vector2 v1, v2;

                v1 = Vector2.Lerp(Vector2.zero, Vector2.one, (ElapsedTime / TotalTime));
                // The growth phase mirrors the first. At t = 0.75 the scale is 0.75 + 0.35 = 1.10,
                // an overshoot that settles back as the sine term falls.
                v2 = Vector2.one * ((Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 0.5f));
                rt.localScale = v1 + v2;
            }

            ElapsedTime += Time.deltaTime;

            yield return new WaitForEndOfFrame();
        }

        // Sets all 12 letters to exactly scale 1, removing any overshoot left by the last frame.
        for (int count = 0; count < 12; count++)
        {
            CrosswordSelectionLetter cnl = SelectionLetterList[count];
            RectTransform rt;
            rt = (RectTransform)cnl.gameObject.transform;

            rt.localScale = Vector2.one;
        }

        yield break;
    }

    /// <summary>
    /// Shows the 1-based number of the current word beside the first letter of the solved word. It
    /// fades in over 0.25 seconds, fades out over 2 seconds while drifting upward the whole time,
    /// then hides the text object.
    /// </summary>
    public static IEnumerator DisplayNumSolvedWordsText(CrosswordLetter[] letters, CrosswordLetter[] nextLetters)
    {
        GoWordClue clue = CrosswordGrid.comp.goData.GetWordClue(PlayerProgress.GetCurrentWord());

        GameObject obj;
        GameObject obj2 = CrosswordGrid.comp.NumSolvedwordsText.gameObject;
        int num = PlayerProgress.GetCurrentWord();
        // Converts the 0-based word index to a 1-based label, e.g. index 4 shows "5".
        CrosswordGrid.comp.NumSolvedwordsText.text = "" + (num + 1);
        Color startColor = CrosswordGrid.comp.NumSolvedwordsText.color;
        Color endColor = startColor;
        startColor.a = 0.0f;
        endColor.a = 1.0f;
        CrosswordGrid.comp.NumSolvedwordsText.color = startColor;

        obj = letters[0].gameObject;
        RectTransform rt = (RectTransform)obj.transform;
        Vector2 v2;
        v2 = rt.anchoredPosition;

        RectTransform rt2 = (RectTransform)obj2.transform;

        obj2.SetActive(true);

        // preferredWidth is the width the current string needs. Half of it is used to move the
        // text's centre so its near edge sits a fixed gap from the letter.
        float width = CrosswordGrid.comp.NumSolvedwordsText.preferredWidth;

        // Across words always put the number on the left. Down words do too, unless the next
        // word's first letter is elsewhere but its last letter sits exactly on this word's first
        // letter. In that case it goes on the right.
        if (clue.Down == true)
        {
            bool mod = true;

            if (nextLetters != null)
            {
                // Reads the clue after the current one. nextLetters must have at least
                // nextClue.Word.Length entries, since its last index is read below.
                GoWordClue nextClue = CrosswordGrid.comp.goData.GetWordClue(PlayerProgress.GetCurrentWord()+1);
                obj = nextLetters[0].gameObject;
                RectTransform nrt = (RectTransform)obj.transform;

                if (nrt.anchoredPosition != rt.anchoredPosition)
                {
                    obj = nextLetters[nextClue.Word.Length-1].gameObject;
                    nrt = (RectTransform)obj.transform;
                    if (nrt.anchoredPosition == rt.anchoredPosition)
                    {
                        mod = false;
                    }
                }
            }
            if (mod == true)
            {
                // Left placement totals -75 - width / 2. E.g. a width of 40 puts the text centre
                // 95 units left of the letter.
                v2.x += (-45.0f);
                v2.x -= (width / 2.0f);
                v2.x += (-45.0f + 15.0f);
            }
            else
            {
                // Right placement mirrors the left: +75 + width / 2, e.g. 95 units right for a
                // width of 40.
                v2.x += (45.0f);
                v2.x += (width / 2.0f);
                v2.x += (45.0f - 15.0f);
            }
        }
        else
        {
            v2.x += (-45.0f);
            v2.x -= (width / 2.0f);
            v2.x += (-45.0f + 15.0f);
        }

        rt2.anchoredPosition = v2;

        float ElapsedTime = 0;
        float TotalTime = 0.25f;

        while (ElapsedTime < TotalTime)
        {
            CrosswordGrid.comp.NumSolvedwordsText.color = Color.Lerp(startColor, endColor, (ElapsedTime / TotalTime));
            // The rise is 2 units per frame, not per second. E.g. at 60 frames per second the 0.25
            // s fade-in lifts it about 30 units.
            v2.y += 2.0f;
            rt2.anchoredPosition = v2;

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        ElapsedTime = 0;
        TotalTime = 2.0f;

        while (ElapsedTime < TotalTime)
        {
            // The fade-out takes 2 seconds, eight times the fade-in, while the upward drift goes
            // on.
            CrosswordGrid.comp.NumSolvedwordsText.color = Color.Lerp(endColor, startColor, (ElapsedTime / TotalTime));
            v2.y += 2.0f;
            rt2.anchoredPosition = v2;

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        obj2.SetActive(false);

        yield break;
    }

    /// <summary>
    /// After an optional delay, activates the image and pulses it to 1.75 times size and back to 1
    /// over 0.5 seconds.
    /// </summary>
    public static IEnumerator PulseNumberLetter(Image image, float delay = 0.0f)
    {
        float ElapsedTime = 0;
        float TotalTime = 0.5f;
        RectTransform rt = (RectTransform)image.gameObject.transform;

        if (delay > 0.0f)
        {
            yield return new WaitForSeconds(delay);
        }

        image.gameObject.SetActive(true);

        while (ElapsedTime < TotalTime)
        {
            // Factor = 1 + 0.75 * sin(pi * t). It peaks at 1.75 when ElapsedTime is 0.25 and
            // returns to 1 at the end.
            rt.localScale = (Vector2.one * ((Mathf.Sin(Mathf.PI * (ElapsedTime/TotalTime)) * 0.75f) + 1.0f));
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rt.localScale = Vector2.one;

        yield break;
    }

    /// <summary>
    /// Spins obj one full turn about z over 0.4 seconds after an optional delay, playing a sound
    /// once partway through.
    /// </summary>
    public static IEnumerator RotateObject(GameObject obj, float delay)
    {
        float ElapsedTime = 0;
        float TotalTime = 0.4f;
        RectTransform rt = (RectTransform)obj.transform;

        if (delay > 0.0f)
        {
            yield return new WaitForSeconds(delay);
        }

        Vector3 startRotation = new Vector3(0, 0, 0);
        Vector3 endRotation = new Vector3(0, 0, 360);
        bool fxPlayed = false;

        while (ElapsedTime < TotalTime)
        {
            rt.localEulerAngles = Vector3.Lerp(startRotation, endRotation, (ElapsedTime / TotalTime));

            // fxPlayed makes the sound play only once, on the first frame after a quarter of the
            // spin (0.1 s).
            if (ElapsedTime > (TotalTime / 4.0f) && fxPlayed == false)
            {
                Sfx.instance.Play("nut_pickup1");
                fxPlayed = true;
            }

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        // 0 degrees looks the same as 360, so resetting to zero leaves no visible jump and keeps
        // the stored angle small.
        rt.localEulerAngles = Vector3.zero;
        yield break;
    }

    /// <summary>
    /// A short 0.25 second pulse peaking at 1.25 times size, after an optional delay. It always
    /// ends at scale 1, not the object's entry scale.
    /// </summary>
    public static IEnumerator PulseObject(GameObject obj, float delay)
    {
        float ElapsedTime = 0;
        float TotalTime = 0.25f;
        RectTransform rt = (RectTransform)obj.transform;

        if (delay > 0.0f)
        {
            yield return new WaitForSeconds(delay);
        }

        while (ElapsedTime < TotalTime)
        {
            rt.localScale = (Vector2.one * ((Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 0.25f) + 1.0f));
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rt.localScale = Vector2.one;

        yield break;
    }

    /// <summary>
    /// After an optional delay, plays the select sound and pulses obj to 1.5 times size over 0.4
    /// seconds. It then steps PopupController's bounce counter and sets bounceTime for the next
    /// bounce.
    /// </summary>
    public static IEnumerator BounceRotateObject(GameObject obj, float delay)
    {
        float ElapsedTime = 0;
        float TotalTime = 0.4f;
        RectTransform rt = (RectTransform)obj.transform;

        if (delay > 0)
        {
            yield return new WaitForSeconds(delay);
        }

        Sfx.instance.Play("select");

        while (ElapsedTime < TotalTime)
        {
            rt.localScale = Vector2.one * ((Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 0.5f) + 1.0f);
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rt.localScale = Vector2.one;

        // Counts bounces down in groups. E.g. starting from 3, the first two calls leave 2 and 1
        // and set bounceTime to 0.001 after a 0.075 s pause. The third reaches 0, sets bounceTime
        // to 3.0 and refills the count to 3.
        PopupController.comp.bounceCount--;
        if (PopupController.comp.bounceCount == 0)
        {
            PopupController.comp.bounceTime = 3.0f;
            PopupController.comp.bounceCount = 3;
        }
        else
        {
            yield return new WaitForSeconds(0.075f);
            PopupController.comp.bounceTime = 0.001f;
        }

        yield break;
    }

    /// <summary>
    /// Builds a bonus message from WhichBonusGiven, shows it scaling in and out while sliding down
    /// 800 units, then updates the hint count and pulses the hints button. Finally it clears
    /// ReachedPeakBonus.
    /// </summary>
    public static IEnumerator AwardBonus(GameObject ObjText, GameObject ObjHintsBackgroundButton)
    {
        float ElapsedTime = 0;
        float TotalTime = 2.0f, TotalRunningTime = TotalTime, ElapsedRunningTime = 0.0f;
        Vector2 v2YEnd;
        v2YEnd.x = 0;
        v2YEnd.y = -800;

        Text text = ObjText.GetComponent<Text>();

        string str;

        str = "BONUS";
        // Defaults that remain when WhichBonusGiven matches none of 0 to 10: the text "BONUS" and
        // one hint.
        int numHints = 1;

        // Each check compares the same field to a different value, so at most one branch runs.
        // Hint counts come out as 1 for most values and 2 for values 5, 9 and 10. Value 4 with a
        // peak also gives 2. Value 8 gives 3, and any peak adds one more to 8, 9 and 10.
        if (CrosswordGrid.comp.WhichBonusGiven == 0)
        {
            str = TextHandler.GetString("rategameMess");
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 1)
        {
            str = TextHandler.GetString("bonusprizeMess");
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 2)
        {
            str = TextHandler.GetString("dailyrewardMess");
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 3)
        {
            str = TextHandler.GetString("watchmovieMess");
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 4)
        {
            if (CrosswordGrid.comp.ReachedPeakBonus == true)
            {
                str = TextHandler.GetString("levelUpPeakMess");
                numHints = 2;
            }
            else
            {
                str = TextHandler.GetString("levelupMess");
            }
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 5)
        {
            str = TextHandler.GetString("facebookandtwitterMess");
            numHints = 2;
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 6)
        {
            str = TextHandler.GetString("facebookbonusMess");
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 7)
        {
            str = TextHandler.GetString("twitterbonusMess");
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 8)
        {
            numHints = 3;
            if (CrosswordGrid.comp.ReachedPeakBonus == true)
            {
                str = TextHandler.GetString("levelUpPeakMess");
                numHints = 4;
            }
            else
            {
                str = TextHandler.GetString("levelupMess");
            }
            // Combined bonuses keep the level-up line and add a second line for the extra reward.
            str = str + "\n" + TextHandler.GetString("plusfacebookandtwitterMess");
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 9)
        {
            numHints = 2;
            if (CrosswordGrid.comp.ReachedPeakBonus == true)
            {
                str = TextHandler.GetString("levelUpPeakMess");
                numHints = 3;
            }
            else
            {
                str = TextHandler.GetString("levelupMess");
            }
            str = str + "\n" + TextHandler.GetString("plusfacebookbonusMess");
        }
        if (CrosswordGrid.comp.WhichBonusGiven == 10)
        {
            numHints = 2;
            if (CrosswordGrid.comp.ReachedPeakBonus == true)
            {
                str = TextHandler.GetString("levelUpPeakMess");
                numHints = 3;
            }
            else
            {
                str = TextHandler.GetString("levelupMess");
            }
            str = str + "\n" + TextHandler.GetString("plustwitterbonusMess");
        }

        // Picks the singular string for exactly one hint. Otherwise it writes the number followed
        // by the plural string, e.g. "3 " + hintsMess.
        if (numHints == 1)
        {
            str = str + "\n" + "1" + " " + TextHandler.GetString("hintMess");
        }
        else
        {
            str = str + "\n" + numHints + " " + TextHandler.GetString("hintsMess");
        }

        text.text = str;

        RectTransform rt = (RectTransform)ObjText.transform;
        ObjText.SetActive(true);
        rt.anchoredPosition = Vector2.zero;

        Sfx.instance.Play("Bonus");

        while (ElapsedTime < (TotalTime / 2.0f))
        {
            // Scale = sin(pi * ElapsedTime / 2), which rises from 0 to 1 across the first second
            // and falls back to 0 across the second.
            rt.localScale = Vector2.one * ((Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 1.0f));
            // Movement uses its own running clock over the full 2 seconds, so it stays linear
            // across both scale loops. E.g. at 1.0 s the text is at (0, -400).
            rt.anchoredPosition = Vector2.Lerp(Vector2.zero, v2YEnd, (ElapsedRunningTime / TotalRunningTime));
            ElapsedTime += Time.deltaTime;
            ElapsedRunningTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }
        // Restarts the second half at exactly 1.0 s, so scaling resumes from the peak and any
        // overshoot of the first loop is dropped. ElapsedRunningTime is not reset, so the downward
        // slide carries on.
        ElapsedTime = (TotalTime / 2.0f);

        while (ElapsedTime < TotalTime)
        {
            rt.localScale = Vector2.one * ((Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 1.0f));
            rt.anchoredPosition = Vector2.Lerp(Vector2.zero, v2YEnd, (ElapsedRunningTime / TotalRunningTime));
            ElapsedTime += Time.deltaTime;
            ElapsedRunningTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rt.localScale = Vector2.zero;

        float TotalTime2 = 0.5f;

        rt = (RectTransform)ObjHintsBackgroundButton.transform;

        ElapsedTime = 0;

        // The hint count is handed to CrosswordGrid only after the message has shrunk away, just
        // before the button pulse.
        CrosswordGrid.comp.SetNumHintsText(numHints);

        Sfx.instance.Play("questprogress");

        while (ElapsedTime < TotalTime2)
        {
            rt.localScale = Vector2.one * ((Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime2)) * 0.75f) + 1.0f);
            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        rt.localScale = Vector2.one;

        ObjText.SetActive(false);
        // Cleared at the end so a later bonus does not inherit the peak extras.
        CrosswordGrid.comp.ReachedPeakBonus = false;
        yield break;
    }

    /// <summary>
    /// Activates the next-level box and flies it along a quadratic Bezier curve from (-1400, 880)
    /// to (-410, -300) over 1.5 seconds, then gives it one 0.5 second pulse to 1.25 times size.
    /// </summary>
    public static IEnumerator BringOnNextLevelBox(GameObject GObj)
    {
        int bezierX = 600;
        int bezierY = -200;
        float ElapsedTime = 0;
        float TotalTime = 1.5f;
        float x = -1400;
        float y = 880;
        float x2 = -410;
        float y2 = -300;

        GObj.SetActive(true);

        // While the current word index is below the clue total, all four counter texts are shown.
        // Otherwise the next-level amount and number are hidden and LevelText is refreshed.
        if (PlayerProgress.GetCurrentWord() < CrosswordGrid.comp.goData.TotalWordClues)
        {
            CrosswordGrid.comp.WordAmountText.gameObject.SetActive(true);
            CrosswordGrid.comp.NextLevelAmountText.gameObject.SetActive(true);

            CrosswordGrid.comp.NextLevelNumText.gameObject.SetActive(true);
            CrosswordGrid.comp.NumWordsText.gameObject.SetActive(true);
        }
        else
        {
            CrosswordGrid.comp.WordAmountText.gameObject.SetActive(true);
            CrosswordGrid.comp.NextLevelAmountText.gameObject.SetActive(false);

            CrosswordGrid.comp.NextLevelNumText.gameObject.SetActive(false);
            CrosswordGrid.comp.NumWordsText.gameObject.SetActive(true);
            CrosswordGrid.comp.LevelText.text = CrosswordGrid.comp.GetCurrentLevelText();
        }

        RectTransform rt = (RectTransform)GObj.transform;
        Vector2 v2;
        rt.localScale = Vector2.one;

        bool sfxPlayed = false;

        while (ElapsedTime < TotalTime)
        {
            float t = ElapsedTime / TotalTime;
            // B(t) = (1 - t)^2 * P0 + 2(1 - t)t * P1 + t^2 * P2, with the control point at (600,
            // -200). E.g. at t = 0.5, x = -350 + 300 - 102.5 = -152.5, which the int cast
            // truncates to -152, and y = 220 - 100 - 75 = 45.
            int x1 = (int)((1.0f - t) * (1.0f - t) * x + 2.0f * (1.0f - t) * t * bezierX + t * t * x2);
            int y1 = (int)((1.0f - t) * (1.0f - t) * y + 2.0f * (1.0f - t) * t *bezierY + t * t * y2);
            v2.x = x1;
            v2.y = y1;
            rt.anchoredPosition = v2;

            // The sound plays once, on the first frame after a third of the flight (0.5 s).
            if (ElapsedTime > TotalTime/3.0f)
            {
                if (sfxPlayed == false)
                {
                    sfxPlayed = true;
                    Sfx.instance.Play("LevelUpOn");
                }
            }

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        v2.x = x2;
        v2.y = y2;
        rt.anchoredPosition = v2;

        TotalTime = 0.5f;
        int count;
        for (count = 0; count < 1; count++)
        {
            ElapsedTime = 0;

            while (ElapsedTime < TotalTime)
            {
                // Factor = 1 + 0.25 * sin(pi * t), peaking at 1.25 after 0.25 s.
                rt.localScale = (Vector2.one * ((Mathf.Sin(Mathf.PI * (ElapsedTime / TotalTime)) * 0.25f) + 1.0f));
                ElapsedTime += Time.deltaTime;
                yield return new WaitForEndOfFrame();
            }

            rt.localScale = Vector2.one;
        }

        yield break;
    }

    /// <summary>
    /// Hides the counter texts and moves the box from its resting spot to bottom centre while
    /// growing it to 1.75 times size. After a pause it flings the box off screen as a bright flash
    /// builds, swaps the level's colours and background at full brightness, fades the flash out and
    /// sets NextLevelStatus to 2.
    /// </summary>
    public static IEnumerator NextLevelBox(GameObject GObj)
    {
        int bezierX = 600;
        int bezierY = -200;
        float ElapsedTime = 0;
        float TotalTime = 1.0f;
        float x = -410;
        float y = -300;
        float x2 = 0;
        float y2 = -720;

        CrosswordGrid.comp.WordAmountText.gameObject.SetActive(false);
        CrosswordGrid.comp.NextLevelAmountText.gameObject.SetActive(false);

        CrosswordGrid.comp.NextLevelNumText.gameObject.SetActive(false);
        CrosswordGrid.comp.NumWordsText.gameObject.SetActive(false);

        CrosswordGrid.comp.LevelText.text = CrosswordGrid.comp.GetCurrentLevelText();

        RectTransform rt = (RectTransform)GObj.transform;
        RectTransform rtCanv = (RectTransform)CrosswordGrid.comp.CanvasObject.transform;

        // The end height puts the box centre 200 units plus half the box's unscaled height above
        // the canvas's lower edge. E.g. a canvas height of 2048 and a box height of 400 give -1024
        // + 200 + 200 = -624.
        float height = (rtCanv.rect.height / 2.0f);
        y2 = -height;
        y2 += 200;
        y2 += (rt.rect.height / 2.0f);
        Sfx.instance.Play("LevelUpOn");

        Vector2 v2;

        while (ElapsedTime < TotalTime)
        {
            float t = ElapsedTime / TotalTime;
            int x1 = (int)((1.0f - t) * (1.0f - t) * x + 2.0f * (1.0f - t) * t * bezierX + t * t * x2);
            int y1 = (int)((1.0f - t) * (1.0f - t) * y + 2.0f * (1.0f - t) * t * bezierY + t * t * y2);
            v2.x = x1;
            v2.y = y1;
            rt.anchoredPosition = v2;

            // Scale grows linearly with the same t as the curve. E.g. at t = 0.5 the box is 1.375
            // times size.
            rt.localScale = Vector2.Lerp(Vector2.one, Vector2.one * 1.75f, (ElapsedTime / TotalTime));

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        v2.x = x2;
        v2.y = y2;
        rt.anchoredPosition = v2;
        rt.localScale = Vector2.one * 1.75f;

        yield return new WaitForSeconds(1.0f);

        float startExposure = 0.0f;
        float endExposure = 8.0f;

        Camera cam = Camera.main;
        // Turns on post-processing with chromatic aberration and vignette, and zeroes post
        // exposure before the ramp so the flash starts from normal brightness.
        PostProcessingBehaviour Profile = cam.GetComponent<PostProcessingBehaviour>();
        Profile.enabled = true;
        PostProcessingProfile m_Profile = Profile.profile;
        m_Profile.chromaticAberration.enabled = true;
        m_Profile.vignette.enabled = true;
        var exposure = m_Profile.colorGrading.settings;
        // postExposure is written into the settings value and then assigned back to the profile.
        // The exposure steps below repeat this pair on each change.
        exposure.basic.postExposure = 0.0f; m_Profile.colorGrading.settings = exposure;

        Image image = CrosswordGrid.comp.WhiteOut.GetComponent<Image>();
        Color startColour = Color.white;
        Color endColour = Color.white;
        // When AllowScrollBlur is false, post-processing is switched off again and the WhiteOut
        // image, starting fully transparent, provides the flash instead.
        if (CrosswordGrid.comp.AllowScrollBlur == false)
        {
            Profile.enabled = false;
            CrosswordGrid.comp.WhiteOut.SetActive(true);
            startColour.a = 0.0f;
            image.color = startColour;
        }

        ElapsedTime = 0;
        TotalTime = 1.0f;
        // The second flight starts where the first ended and reuses the same control point. It
        // ends at the first flight's start, off the top left.
        x = x2;
        y = y2;

        x2 = -1400;
        y2 = 880;

        Sfx.instance.Play("NewLevel");

        while (ElapsedTime < TotalTime)
        {
            float t = ElapsedTime / TotalTime;
            int x1 = (int)((1.0f - t) * (1.0f - t) * x + 2.0f * (1.0f - t) * t * bezierX + t * t * x2);
            int y1 = (int)((1.0f - t) * (1.0f - t) * y + 2.0f * (1.0f - t) * t * bezierY + t * t * y2);
            v2.x = x1;
            v2.y = y1;
            rt.anchoredPosition = v2;

            // Exposure rises linearly from 0 to 8. E.g. halfway through the second it is 4.
            float size = (endExposure - startExposure) * (ElapsedTime / TotalTime);
            exposure.basic.postExposure = size; m_Profile.colorGrading.settings = exposure;

            if (CrosswordGrid.comp.AllowScrollBlur == false)
            {
                image.color = Color.Lerp(startColour, endColour, (ElapsedTime / TotalTime));
            }

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        v2.x = x2;
        v2.y = y2;
        rt.anchoredPosition = v2;
        GObj.SetActive(false);

        // These swaps happen once the box is hidden and the screen is at peak exposure or fully
        // white.
        CrosswordGrid.comp.ChangeBackground();
        CrosswordGrid.comp.ChangeFoundWordsTextColour();
        CrosswordGrid.comp.ChangeSelectionPanelTextColour();
        CrosswordGrid.comp.SetPUPTextColours();

        ElapsedTime = 0;
        TotalTime = 1.0f;

        while (ElapsedTime < TotalTime)
        {
            // Exposure falls from 8 back to 0, and the WhiteOut image fades back to transparent
            // when it is in use.
            float size = endExposure - ((endExposure - startExposure) * (ElapsedTime / TotalTime));
            exposure.basic.postExposure = size; m_Profile.colorGrading.settings = exposure;

            if (CrosswordGrid.comp.AllowScrollBlur == false)
            {
                image.color = Color.Lerp(endColour, startColour, (ElapsedTime / TotalTime));
            }

            ElapsedTime += Time.deltaTime;
            yield return new WaitForEndOfFrame();
        }

        Profile.enabled = false;
        CrosswordGrid.comp.WhiteOut.SetActive(false);

        // Raised only after every phase, including the fade back down, has finished.
        CrosswordGrid.comp.NextLevelStatus = 2;
        yield break;
    }
	
	#pragma warning disable 219
	/// <summary>
	/// Waits 0.1 seconds, then sets StartNewLevelDiamond on CrosswordGrid.
	/// </summary>
	public static IEnumerator LevelDiamondTimer() {
		yield return new WaitForSeconds(0.1f);
		CrosswordGrid.comp.StartNewLevelDiamond = true;
		yield break;
	}
	
	/// <summary>
	/// Waits 0.1 seconds, then sets StartNewBonusStar on CrosswordGrid.
	/// </summary>
	public static IEnumerator BonusStarTimer() {
		yield return new WaitForSeconds(0.1f);
		CrosswordGrid.comp.StartNewBonusStar = true;
		yield break;
	}
	
	/// <summary>
	/// Fades the first Image found on GObj or its children from transparent white to white over 0.4
	/// s, holds it for 0.2 s, then fades it back out over 0.4 s. It ends transparent.
	/// </summary>
	public static IEnumerator RevealBonusStar(GameObject GObj) {
		float ElapsedTime = 0;
		float TotalTime = 0.4f;
		Image image;
		Color startColor;
		Color endColor;
		
		image = GObj.GetComponentInChildren<Image>();
		
		startColor = Color.white;
		startColor.a = 0.0f;
		image.color = startColor;
		
		endColor = Color.white;
		
		while (ElapsedTime < TotalTime) {
			
			image.color = Color.Lerp(startColor, endColor, (ElapsedTime / TotalTime));
			
			ElapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		image.color = endColor;
		
		yield return new WaitForSeconds(0.2f);
		
		ElapsedTime = 0;
		
		while (ElapsedTime < TotalTime) {
			
			image.color = Color.Lerp(endColor, startColor, (ElapsedTime / TotalTime));
			
			ElapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		image.color = startColor;
		yield break;
	}
	
	/// <summary>
	/// After an optional delay, plays the CORRECT sound and activates the image at endColor with
	/// alpha 0.5 and double size. Over 0.4 seconds it shrinks to size 1 as its colour reaches
	/// endColor. E.g. with an end alpha of 1, at t = 0.5 the scale is 1.5 and the alpha 0.75.
	/// </summary>
	public static IEnumerator RevealNumberLetter_White(Image image, Color endColor, float delay = 0.0f) {
		float ElapsedTime = 0;
		float TotalTime = 0.4f;
		Color startColor;
		RectTransform rt = (RectTransform)image.gameObject.transform;
		
		if (delay > 0.0f) {
			yield return new WaitForSeconds(delay);
		}
		
		Sfx.instance.Play("CORRECT");
		
		startColor = endColor;
		startColor.a = 0.5f;
		image.color = startColor;
		image.gameObject.SetActive(true);
		
		while (ElapsedTime < TotalTime) {
			
			image.color = Color.Lerp(startColor, endColor, (ElapsedTime / TotalTime));
			rt.localScale = Vector2.Lerp(Vector2.one*2, Vector2.one, (ElapsedTime / TotalTime));
			
			ElapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		rt.localScale = Vector2.one;
		image.color = endColor;
		
		yield break;
	}
	
	/// <summary>
	/// The same shrink from double size to 1 over 0.4 seconds, but with no sound and no colour
	/// change: the image keeps its current colour.
	/// </summary>
	public static IEnumerator RevealNumberLetter_White(Image image, float delay = 0.0f) {
		float ElapsedTime = 0;
		float TotalTime = 0.4f;
		RectTransform rt = (RectTransform)image.gameObject.transform;
		
		if (delay > 0.0f) {
			yield return new WaitForSeconds(delay);
		}
		
		image.gameObject.SetActive(true);
		
		while (ElapsedTime < TotalTime) {
			
			rt.localScale = Vector2.Lerp(Vector2.one*2, Vector2.one, (ElapsedTime / TotalTime));
			
			ElapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		rt.localScale = Vector2.one;
		
		yield break;
	}
	#pragma warning restore 219
	
	/// <summary>
	/// After an optional delay, sets the image to startColor, activates it and fades it to endColor
	/// over a fixed 0.4 seconds.
	/// </summary>
	public static IEnumerator CrossFadeColor(Image image, Color startColor, Color endColor, float duration, float delay = 0.0f) {
		float ElapsedTime = 0;
		float TotalTime = 0.4f;
		RectTransform rt = (RectTransform)image.gameObject.transform;
		
		if (delay > 0.0f) {
			yield return new WaitForSeconds(delay);
		}
		
		image.color = startColor;
		image.gameObject.SetActive(true);
		
		while (ElapsedTime < TotalTime) {
			
			image.color = Color.Lerp(startColor, endColor, (ElapsedTime / TotalTime));
			
			ElapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		image.color = endColor;
		
		yield break;
	}
	
	/// <summary>
	/// Fades an image from its current colour to endColor over 0.4 seconds. If the colour already
	/// matches, it returns at once without activating the image.
	/// </summary>
	public static IEnumerator CrossFadeColor(Image image, Color endColor, float delay = 0.0f) {
		float ElapsedTime = 0;
		float TotalTime = 0.4f;
		RectTransform rt = (RectTransform)image.gameObject.transform;
		Color startColor = image.color;
		
		if (startColor == endColor) {
			yield break;
		}
		
		image.color = startColor;
		image.gameObject.SetActive(true);
		
		// The image is activated and then one frame passes before the delay is counted, even when
		// delay is zero.
		yield return new WaitForEndOfFrame();
		
		if (delay > 0.0f) {
			yield return new WaitForSeconds(delay);
		}
		
		while (ElapsedTime < TotalTime) {
			
			image.color = Color.Lerp(startColor, endColor, (ElapsedTime / TotalTime));
			
			ElapsedTime += Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		image.color = endColor;
		
		yield break;
	}
}
