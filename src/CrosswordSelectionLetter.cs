/*
 * Drives one letter key of the on-screen selection row: it stores an upper-cased character, shows
 * the matching sprite from letterSprites, and adjusts the tint and alpha of the button and letter
 * images. Both letter properties share one backing field. SelectedLetter also resets the tint to
 * CrosswordGrid.comp.PanelTextColour, while TouchedSelectedLetter keeps the current tint. The
 * colour helpers pair up: one pair sets alpha 0 or 1 on both images, and the other dims the letter
 * to 0.75 or restores the panel colour.
 */
using UnityEngine;
using System.Security;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using System.Collections.Generic;

public class CrosswordSelectionLetter : MonoBehaviour {

	private char selectedLetter;
	public Image letterImage;
	public List<Sprite> letterSprites;
	public Button button;

    // Use this for initialization
    void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Resets the tint before the letter is folded to upper case and mapped to letterSprites[letter
    /// - 'A'], so 'b' becomes 'B' and uses index 1. A character outside A-Z after folding falls
    /// outside the list.
    /// </summary>
    public char SelectedLetter{
        get{
            return selectedLetter;
        }
        set{

            selectedLetter = value;

            letterImage.color = CrosswordGrid.comp.PanelTextColour; 
            
            if (selectedLetter >= 'a' && selectedLetter <= 'z') {
                selectedLetter = (char)(selectedLetter - 32);
            }
            if (letterImage != null) {
                letterImage.sprite = letterSprites[selectedLetter - 'A'];
            }
        }   
    }

    /// <summary>
    /// Changes the letter and sprite without touching the tint, so a dimmed or transparent key
    /// keeps its alpha.
    /// </summary>
    public char TouchedSelectedLetter{
        get{
            return selectedLetter;
        }
        set{

            selectedLetter = value;
            
            if (selectedLetter >= 'a' && selectedLetter <= 'z') {
                selectedLetter = (char)(selectedLetter - 32);
            }
            if (letterImage != null) {
                letterImage.sprite = letterSprites[selectedLetter - 'A'];
            }
        }   
    }
    public void PulseLetter() {
        StartCoroutine(Animations.PulseNumberLetter (letterImage, 0.0f));
    }

    public void ButtonInteraction(bool state) {
        button.interactable = state;
    }
    public void ButtonColourWhite() {
        button.GetComponent<Image>().color =  Color.white;
    }
    /// <summary>
    /// Setting alpha 0 on both the button background and the letter hides the key visually while
    /// its GameObject stays active, so IsActive still returns true.
    /// </summary>
    public void ButtonColourTransparent() {
        Color col = Color.white;

        col.a = 0.0f;
        button.GetComponent<Image>().color =  col;

        var color        = letterImage.color; 
        color.a          = 0.0f; 
        letterImage.color= color;
    }
    public void ButtonColourNonTransparent() {
        Color col = Color.white;
        col.a = 1.0f;
        button.GetComponent<Image>().color =  col;

        var color        = letterImage.color; 
        color.a          = 1.0f; 
        letterImage.color= color;
    }
    /// <summary>
    /// Only alpha drops, to 0.75; TextColourEnabled restores the full panel colour, including its
    /// own alpha.
    /// </summary>
    public void TextColourDisabled() {
        var color        = letterImage.color; 
        color.a          = 0.75f; 
        letterImage.color= color;
    }

    public void TextColourEnabled() {
        letterImage.color = CrosswordGrid.comp.PanelTextColour;
    }

    
    public bool isInteractable () {
        if (button.interactable) return true;
        return false;
    }

    public bool IsActive() {
        return letterImage.gameObject.activeSelf;
    }


}
