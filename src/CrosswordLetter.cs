/*
 * Represents one crossword cell on screen. It stores a solution character and a player character,
 * upper-cases each one, and maps it to a sprite by its offset from 'A' in the assigned sprite
 * lists. The player letter drives letterImage, and the solution letter drives solutionLetterImage,
 * which stays hidden until ShowSolution turns it on. Other methods toggle the cell's panel, button
 * and error image. They also start coroutines from Animations for reveal, pulse and error effects,
 * some of them tinted with CrosswordGrid.comp colours.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CrosswordLetter : MonoBehaviour
{
	
	
    private static Color orangeColor     = new Color (0.9764706f, 0.5843138f, 0.3098039f, 1);
    private static Color blueColor       = new Color (0.2313726f, 0.5254902f, 0.7764706f, 1);

    private static Color orangeWhiteColor = new Color(1f, 0.8745098f, 0.4627451f, 1f);


    private int number;

    /// <summary>
    /// Folds a-z to A-Z by subtracting 32, so 'q' (code 113) becomes 'Q' (code 81). It then picks
    /// letterSprites[letter - 'A'], so 'C' uses index 2. Zero or space hides the image, and any
    /// other character outside A-Z would index outside the list. In both branches the solution
    /// image is left inactive, so only ShowSolution makes it visible.
    /// </summary>
    public char SolutionLetter{
        get{ return solutionLetter; }
        set{

            solutionLetter = value;
            if (solutionLetter >= 'a' && solutionLetter <= 'z') {
                solutionLetter = (char)(solutionLetter - 32);
            }
            
            if(solutionLetterImage != null)
            {
                if(solutionLetter == 0 || solutionLetter == ' ') {
                    solutionLetterImage.gameObject.SetActive(false);
                }
                else
                {
                    solutionLetterImage.sprite = letterSprites[solutionLetter - 'A'];

                    solutionLetterImage.gameObject.SetActive(false);
                }
            }
        }
          
    }
    /// <summary>
    /// Uses the same folding and indexing as SolutionLetter, but against answerSprites. A letter
    /// activates letterImage, while zero or space deactivates it. With letterImage unassigned, only
    /// the field changes.
    /// </summary>
    public char PlayerLetter{
        get{ return playerLetter; }
        set {

            playerLetter = value;
            if (playerLetter >= 'a' && playerLetter <= 'z') {
                playerLetter = (char)(playerLetter - 32);
            }
            
            if(letterImage != null)
            {
                if(playerLetter == 0 || playerLetter == ' ') {
                    letterImage.gameObject.SetActive(false);
                }
                else
                {
                    letterImage.sprite = answerSprites[playerLetter - 'A'];

                    letterImage.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Reports whether the player letter is shown; PlayerLetter, SetLetterActive, SetLetterAnim and
    /// LetterShow all change this.
    /// </summary>
    public bool IsActive() {
        return letterImage.gameObject.activeSelf;
    }

    public void SetLetterActive(bool state) {
        letterImage.gameObject.SetActive(state);
    }

    private char solutionLetter;
    private char playerLetter;
    private int TouchedSelectionLetter;
    public Image solutionLetterImage;
    public Image letterImage;
    public List<Sprite> letterSprites;
	public List<Sprite> answerSprites;
    public GameObject panel;
    public Button button;
    public Image error;


    /// <summary>
    /// Holds whatever int the caller stores; nothing in this class reads it.
    /// </summary>
    public int WhichSelectionButtonTouched{
        get{
            return TouchedSelectionLetter;
        }
        set{
            TouchedSelectionLetter = value;
        }
    }

    public void ShowSolution( bool show )
    {
        if( solutionLetterImage != null )
        {
            solutionLetterImage.gameObject.SetActive(show);
        }
    }
    /// <summary>
    /// Writes the field directly, so the PlayerLetter setter does not run: the sprite comes from
    /// letterSprites instead of answerSprites, and letterImage gets no null check. When animate is
    /// true, a reveal coroutine tints the letter with CrosswordGrid.comp.GridTextColour.
    /// </summary>
    public void SetLetterAnim( char value, bool animate ) {
        playerLetter = value;
        if (playerLetter >= 'a' && playerLetter <= 'z') {
            playerLetter = (char)(playerLetter - 32);
        }
        if (playerLetter == 0 || playerLetter == ' ') {
            letterImage.gameObject.SetActive(false);
        }
        else {
            letterImage.sprite = letterSprites[playerLetter - 'A'];

            letterImage.gameObject.SetActive(true);

            if(animate) {
                StartCoroutine(Animations.RevealNumberLetter_White (letterImage, CrosswordGrid.comp.GridTextColour, 0.0f));
            }

        }
    }

    /// <summary>
    /// Color is a struct, so the copy is changed and assigned back, since assigning image.color.a
    /// directly would not compile. Only alpha changes; the RGB channels keep their values.
    /// </summary>
    public void SetBackgroundStartColourAlpha(float alpha)
    {
        var image    = panel.GetComponent<Image> (); 
        var color    = image.color; 
        color.a      = alpha; 
        image.color  = color;
    }


    /// <summary>
    /// Applies the same copy, modify and assign-back step as the background, but to the player
    /// letter image.
    /// </summary>
    public void SetLetterStartColourAlpha(float alpha)
    {
        var color        = letterImage.color; 
        color.a          = alpha; 
        letterImage.color= color;
    }

    public void SetLetterColour(Color col)
    {
        letterImage.color = col;
    }

    public void letterPulse (float delay) {
        StartCoroutine(Animations.PulseNumberLetter (letterImage, delay));
    }

    public void ShowError(float delay) {
        StartCoroutine(Animations.revealError (error, delay));
    }

    /// <summary>
    /// Skips the hide coroutine when the error image is already inactive, so repeated calls do not
    /// restart it.
    /// </summary>
    public void HideError() {
        if(error.gameObject.activeSelf) {
            StartCoroutine(Animations.hideError (error, 0.0f));
        }
    }

    /// <summary>
    /// Turns the cell into a blank square by hiding its panel and stopping its button from taking
    /// input. ButtonInteraction(true) can re-enable the button, but the panel stays hidden.
    /// </summary>
    public void MakeBlank() {
        panel.SetActive(false);
        button.interactable = false;
    }
    public void ButtonInteraction(bool state) {
        button.interactable = state;
    }

    public bool isInteractable () {
        return button.interactable;
    }
    
    public void LetterShow( bool show ) {
        letterImage.gameObject.SetActive(show);
    }

    public void InkChanged()
    {
    }
}
