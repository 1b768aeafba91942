/*
 * Defines the bride dress-up catalogue: serializable item classes and a ScriptableObject asset
 * holding one list per category plus the characters. Each item carries an unlocked flag that is
 * persisted in PlayerPrefs as a string of list indices, each followed by a comma, one key per
 * category. SaveUnlockedDataToPrefs writes every category and then saves the prefs;
 * LoadDataFromPrefs reads the same keys and sets matching items to unlocked. Loading only ever
 * turns flags on, so items already unlocked in the asset stay unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-character body parts and default outfit pieces; eyebrow and mouth are Texture2D while the
/// rest are sprites.
/// </summary>
[System.Serializable]
public class BrideGirl
{
    public Sprite torso;
    public Sprite legs;
    public Sprite face;
    public Sprite neck;
    public Sprite nose;
    public Texture2D eyebrow;
    public Sprite eye;
    public Texture2D mouth;
    public Sprite defaultDress;
    public Sprite defaultBracelet;
    public Sprite defaultEarrings;
    public Shoes defaultShoes;
    public Sprite defaultTiara;
    public Sprite defaultVeil;
    public Sprite defaultBouquet;
    public Hair defaultHair;
    public Sprite defaultNecklace;
}

[System.Serializable]
public class Shoes
{
    public Sprite leftShoe;
    public Sprite rightShoe;
    /// <summary>
    /// Set to true by AdsManager after a rewarded video and stored as this item's index under
    /// "GirlShoesUnlocked".
    /// </summary>
    public bool unlocked;
}

[System.Serializable]
public class Hair
{
    public Sprite frontHair;
    public Sprite backHair;
    public bool unlocked;
}

[System.Serializable]
public class DressUpItem
{
    public bool unlocked;
    public Sprite sprite;
}

/// <summary>
/// Lets the asset be created from the Unity Create menu under the name BrideDressUpData.
/// </summary>
[CreateAssetMenu(fileName = "BrideDressUpData", menuName = "BrideDressUpData")]
public class BrideDressUpData : ScriptableObject
{
    [Header("Defaults:")]
    public int selectedGirlIndex;

    [Header("All DATA:")]
    public List<BrideGirl> characters;

    public List<DressUpItem> dresses;
    public List<DressUpItem> bracelets;
    public List<DressUpItem> earrings;
    public List<Shoes> shoes;
    public List<DressUpItem> tiaras;
    public List<DressUpItem> veils;
    public List<DressUpItem> bouquets;
    public List<Hair> hairs;
    public List<DressUpItem> necklaces;

    /// <summary>
    /// Copies list references, so both objects share the same item instances and unlocked flags;
    /// selectedGirlIndex is not copied.
    /// </summary>
    public BrideDressUpData(BrideDressUpData copy)
    {
        this.characters = copy.characters;
        this.dresses = copy.dresses;
        this.bracelets = copy.bracelets;
        this.earrings = copy.earrings;
        this.shoes = copy.shoes;
        this.tiaras = copy.tiaras;
        this.veils = copy.veils;
        this.bouquets = copy.bouquets;
        this.hairs = copy.hairs;
        this.necklaces = copy.necklaces;
    }

    public void LoadDataFromPrefs()
    {
        if (PlayerPrefs.HasKey("SelectedGirl"))
        {
            selectedGirlIndex = PlayerPrefs.GetInt("SelectedGirl");
        }

        if (PlayerPrefs.HasKey("GirlDressesUnlocked"))
        {
            // Characters collect into nextToken until a comma closes the token, so "0,3," gives
            // [0, 3]; digits after the last comma are dropped, so "0,3" gives only [0], and an
            // empty or non-numeric token makes int.Parse throw.
            string input = PlayerPrefs.GetString("GirlDressesUnlocked");
            List<int> tokens = new List<int>();
            string nextToken = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == ',')
                {
                    tokens.Add(int.Parse(nextToken));
                    nextToken = "";
                }
                else
                {
                    nextToken += input[i].ToString();
                }
            }

            // Only indices 0 to Count-1 are checked, so stored indices beyond the list length are
            // ignored.
            for (int i = 0; i < dresses.Count; i++)
            {
                if (tokens.Contains(i))
                {
                    dresses[i].unlocked = true;
                }
            }
        }

        if (PlayerPrefs.HasKey("GirlVeilsUnlocked"))
        {
            // Same comma-terminated index format as dresses, for the veils list.
            string input = PlayerPrefs.GetString("GirlVeilsUnlocked");
            List<int> tokens = new List<int>();
            string nextToken = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == ',')
                {
                    tokens.Add(int.Parse(nextToken));
                    nextToken = "";
                }
                else
                {
                    nextToken += input[i].ToString();
                }
            }

            for (int i = 0; i < veils.Count; i++)
            {
                if (tokens.Contains(i))
                {
                    veils[i].unlocked = true;
                }
            }
        }

        if (PlayerPrefs.HasKey("GirlBraceletsUnlocked"))
        {
            // Same parse for bracelets, under the key written by SaveUnlockedDataToPrefs.
            string input = PlayerPrefs.GetString("GirlBraceletsUnlocked");
            List<int> tokens = new List<int>();
            string nextToken = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == ',')
                {
                    tokens.Add(int.Parse(nextToken));
                    nextToken = "";
                }
                else
                {
                    nextToken += input[i].ToString();
                }
            }

            for (int i = 0; i < bracelets.Count; i++)
            {
                if (tokens.Contains(i))
                {
                    bracelets[i].unlocked = true;
                }
            }
        }

        if (PlayerPrefs.HasKey("GirlEarringsUnlocked"))
        {
            // Same parse for earrings.
            string input = PlayerPrefs.GetString("GirlEarringsUnlocked");
            List<int> tokens = new List<int>();
            string nextToken = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == ',')
                {
                    tokens.Add(int.Parse(nextToken));
                    nextToken = "";
                }
                else
                {
                    nextToken += input[i].ToString();
                }
            }

            for (int i = 0; i < earrings.Count; i++)
            {
                if (tokens.Contains(i))
                {
                    earrings[i].unlocked = true;
                }
            }
        }

        if (PlayerPrefs.HasKey("GirlShoesUnlocked"))
        {
            // Same parse, applied to the Shoes list rather than DressUpItem.
            string input = PlayerPrefs.GetString("GirlShoesUnlocked");
            List<int> tokens = new List<int>();
            string nextToken = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == ',')
                {
                    tokens.Add(int.Parse(nextToken));
                    nextToken = "";
                }
                else
                {
                    nextToken += input[i].ToString();
                }
            }

            for (int i = 0; i < shoes.Count; i++)
            {
                if (tokens.Contains(i))
                {
                    shoes[i].unlocked = true;
                }
            }
        }

        if (PlayerPrefs.HasKey("GirlTiarasUnlocked"))
        {
            // Same parse for tiaras.
            string input = PlayerPrefs.GetString("GirlTiarasUnlocked");
            List<int> tokens = new List<int>();
            string nextToken = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == ',')
                {
                    tokens.Add(int.Parse(nextToken));
                    nextToken = "";
                }
                else
                {
                    nextToken += input[i].ToString();
                }
            }

            for (int i = 0; i < tiaras.Count; i++)
            {
                if (tokens.Contains(i))
                {
                    tiaras[i].unlocked = true;
                }
            }
        }

        if (PlayerPrefs.HasKey("GirlBouquetsUnlocked"))
        {
            // Same parse for bouquets.
            string input = PlayerPrefs.GetString("GirlBouquetsUnlocked");
            List<int> tokens = new List<int>();
            string nextToken = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == ',')
                {
                    tokens.Add(int.Parse(nextToken));
                    nextToken = "";
                }
                else
                {
                    nextToken += input[i].ToString();
                }
            }

            for (int i = 0; i < bouquets.Count; i++)
            {
                if (tokens.Contains(i))
                {
                    bouquets[i].unlocked = true;
                }
            }
        }

        if (PlayerPrefs.HasKey("GirlHairsUnlocked"))
        {
            // Same parse, applied to the Hair list.
            string input = PlayerPrefs.GetString("GirlHairsUnlocked");
            List<int> tokens = new List<int>();
            string nextToken = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == ',')
                {
                    tokens.Add(int.Parse(nextToken));
                    nextToken = "";
                }
                else
                {
                    nextToken += input[i].ToString();
                }
            }

            for (int i = 0; i < hairs.Count; i++)
            {
                if (tokens.Contains(i))
                {
                    hairs[i].unlocked = true;
                }
            }
        }

        if (PlayerPrefs.HasKey("GirlNecklacesUnlocked"))
        {
            // Same parse for necklaces, the last category loaded.
            string input = PlayerPrefs.GetString("GirlNecklacesUnlocked");
            List<int> tokens = new List<int>();
            string nextToken = "";

            for (int i = 0; i < input.Length; i++)
            {
                if (input[i] == ',')
                {
                    tokens.Add(int.Parse(nextToken));
                    nextToken = "";
                }
                else
                {
                    nextToken += input[i].ToString();
                }
            }

            for (int i = 0; i < necklaces.Count; i++)
            {
                if (tokens.Contains(i))
                {
                    necklaces[i].unlocked = true;
                }
            }
        }
    }

    /// <summary>
    /// Rewrites every category key, even when nothing is unlocked; the key then holds an empty
    /// string, which loads as no unlocked items.
    /// </summary>
    public void SaveUnlockedDataToPrefs()
    {
        string unlockedString = "";

        foreach (DressUpItem d in dresses)
        {
            if (d.unlocked)
            {
                // IndexOf finds the item's position by reference, so unlocked items at positions 0
                // and 3 produce "0,3,", the format LoadDataFromPrefs expects.
                unlockedString += dresses.IndexOf(d) + ",";
            }
        }

        PlayerPrefs.SetString("GirlDressesUnlocked", unlockedString);

        unlockedString = "";
        foreach (DressUpItem d in bracelets)
        {
            if (d.unlocked)
            {
                unlockedString += bracelets.IndexOf(d) + ",";
            }
        }

        PlayerPrefs.SetString("GirlBraceletsUnlocked", unlockedString);

        unlockedString = "";
        foreach (DressUpItem d in earrings)
        {
            if (d.unlocked)
            {
                unlockedString += earrings.IndexOf(d) + ",";
            }
        }

        PlayerPrefs.SetString("GirlEarringsUnlocked", unlockedString);

        unlockedString = "";
        // Shoes and hairs are separate classes but use the same index-string format.
        foreach (Shoes s in shoes)
        {
            if (s.unlocked)
            {
                unlockedString += shoes.IndexOf(s) + ",";
            }
        }

        PlayerPrefs.SetString("GirlShoesUnlocked", unlockedString);

        unlockedString = "";
        foreach (DressUpItem d in tiaras)
        {
            if (d.unlocked)
            {
                unlockedString += tiaras.IndexOf(d) + ",";
            }
        }

        PlayerPrefs.SetString("GirlTiarasUnlocked", unlockedString);

        unlockedString = "";
        foreach (DressUpItem d in bouquets)
        {
            if (d.unlocked)
            {
                unlockedString += bouquets.IndexOf(d) + ",";
            }
        }

        PlayerPrefs.SetString("GirlBouquetsUnlocked", unlockedString);

        unlockedString = "";
        foreach (Hair d in hairs)
        {
            if (d.unlocked)
            {
                unlockedString += hairs.IndexOf(d) + ",";
            }
        }

        PlayerPrefs.SetString("GirlHairsUnlocked", unlockedString);

        unlockedString = "";
        foreach (DressUpItem d in necklaces)
        {
            if (d.unlocked)
            {
                unlockedString += necklaces.IndexOf(d) + ",";
            }
        }

        PlayerPrefs.SetString("GirlNecklacesUnlocked", unlockedString);

        unlockedString = "";
        // Veils are written last here but loaded second; keys are independent, so order does not
        // matter.
        foreach (DressUpItem d in veils)
        {
            if (d.unlocked)
            {
                unlockedString += veils.IndexOf(d) + ",";
            }
        }

        PlayerPrefs.SetString("GirlVeilsUnlocked", unlockedString);

        // Flushes the prefs to storage now instead of relying on Unity's write when the
        // application quits.
        PlayerPrefs.Save();
    }
}
