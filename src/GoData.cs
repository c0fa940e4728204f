/*
 * Loads one crossword puzzle from an encrypted JSON resource and exposes its size, description and
 * word clues. LoadGameData picks one of two resources by the A/B value from PlayerProgress,
 * decrypts it with Settings.data_key, deserializes it with Newtonsoft.Json and numbers the clues.
 * GetWordClue reads the clue list back to front, so clue index 0 is the last entry in the file.
 * The component survives scene loads, and the getters assume loading produced a puzzle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Security;
using System.Security.Cryptography;

using Newtonsoft.Json;

[Serializable]
public class CrosswordGo
{
    public int ID { get; set; }
    public string Description { get; set; }
    public List<GoWordClue> WordClues;
    public int Width { get; set; }
    public int Height { get; set; }


}

[Serializable]
public class GoWordClue
{
    public string Word { get; set; }
    public string Clue { get; set; }
    public int X { get; set; }
    public int Y { get; set; }
    public bool Down { get; set; }
    /// <summary>
    /// Plain field that LoadGameData overwrites after deserializing, so it matches the reversed
    /// order GetWordClue uses.
    /// </summary>
    public int Index;
}

public class GoData : MonoBehaviour
{
    private CrosswordGo Puzzle;
    private string puzzleDataFilename = "go_inverted.json";

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        LoadGameData();
    }

    public string Description
    {
        get
        {
            return Puzzle.Description;
        }
    }

    public int Width
    {
        get
        {
            return Puzzle.Width;
        }
    }
   
    public int Height
    {
        get
        {
            return Puzzle.Height;
        }
    }

    public int TotalWordClues
    {
        get
        {
            return Puzzle.WordClues.Count;
        }
    }

    /// <summary>
    /// Reverses the order: with 5 clues, index 0 returns list entry 4 and index 4 returns entry 0.
    /// The index must lie between 0 and TotalWordClues - 1.
    /// </summary>
    public GoWordClue GetWordClue(int index)
    {
        return Puzzle.WordClues[TotalWordClues - 1 - index];
    }

    void LoadGameData()
    {
        // Calls DecideAorBConsideringSaveState before GetAorB; a result of 0 selects the v11a
        // resource and any other value selects the v11b one.
        PlayerProgress.DecideAorBConsideringSaveState ();
        int aorb = PlayerProgress.GetAorB ();
        TextAsset ta;
        if (aorb == 0) {
            ta = Resources.Load("go_inverted_v11a") as TextAsset;
        }
        else {
            ta = Resources.Load("go_inverted_v11b") as TextAsset;
        }
        string txt = Decrypt(ta.text, Settings.data_key);


        Puzzle = JsonConvert.DeserializeObject<CrosswordGo>(txt);
        // If deserialization yields null, the method returns before logging and numbering, leaving
        // Puzzle null for the getters.
        if (Puzzle == null)    
               {
            return;
        }

          
        Debug.Log("********************************************\n");
        Debug.Log("Puzzle Title: " + Description + "\n");
        Debug.Log("Puzzle Width: " + Width + "\n");
        Debug.Log("Puzzle Height: " + Height + "\n");
        Debug.Log("Puzzle Word Count: " + TotalWordClues + "\n");
        Debug.Log("********************************************\n");
        // Numbers clues in GetWordClue order, so the clue stored last in the list gets Index 0.
        for (int i = 0; i < TotalWordClues; i++) {
            GoWordClue goWordClue = GetWordClue(i);
            goWordClue.Index = i;
        }

    }

    /// <summary>
    /// Expects Base64 text encrypted with AES in ECB mode with PKCS7 padding, and the 32-character
    /// key gives a 32-byte key when each character is single-byte in UTF-8. Any other key length
    /// returns an empty string without decrypting. Bad Base64 throws a FormatException, and a wrong
    /// key usually fails padding with a CryptographicException.
    /// </summary>
    public static string Decrypt(string toDecrypt, string key)
    {
        if (key.Length != 32) return string.Empty;

        byte[] keyArray = UTF8Encoding.UTF8.GetBytes(key);
        byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);

        RijndaelManaged rDel = new RijndaelManaged();
        rDel.Key = keyArray;
        rDel.Mode = CipherMode.ECB;
        rDel.Padding = PaddingMode.PKCS7;

        var cTransform = rDel.CreateDecryptor();
        var resultArray = cTransform.TransformFinalBlock(
            toDecryptArray, 0, toDecryptArray.Length);
        return UTF8Encoding.UTF8.GetString(resultArray);
    }

}
