using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-groom body parts and default clothes.
/// </summary>
[System.Serializable]
public class Groom
{
    public Sprite head;
    public Sprite leftHand;
    public Sprite rightHand;
    public Sprite defaultPants;
    public Sprite defaultShirt;
    public Sprite defaultJacket;
    public Sprite defaultFlower;
    public Sprite defaultTie;
    public Sprite defaultBowTie;
    public GroomShoes defaultShoes;
}

[System.Serializable]
public class GroomDressUpItem
{
    public Sprite sprite;
    public bool unlocked;
}

[System.Serializable]
public class GroomShoes
{
    public Sprite Shoes;
    public bool unlocked;
}

/// <summary>
/// Asset holding every groom item list. Unlock flags are mirrored into PlayerPrefs as
/// comma-terminated index lists, one Groom…Unlocked key per list, as BrideDressUpData does.
/// </summary>
[CreateAssetMenu(fileName = "GroomDressUpData", menuName = "GroomDressUpData")]
public class GroomDressUpData : ScriptableObject
{
    [Header("Defaults:")]
    public int selectedGroomIndex;

    [Header("All DATA:")]
    public List<Groom> characters;

    public List<GroomDressUpItem> flowers;
    public List<GroomShoes> shoes;
    public List<GroomDressUpItem> pants;
    public List<GroomDressUpItem> shirts;
    public List<GroomDressUpItem> jackets;
    public List<GroomDressUpItem> ties;
    public List<GroomDressUpItem> bowties;

    /// <summary>
    /// Only ever turns flags on. A missing key leaves its list as it is, and so does a missing
    /// SelectedGroom key for the selected index.
    /// </summary>
    public void LoadDataFromPrefs()
    {
        if (PlayerPrefs.HasKey("SelectedGroom"))
        {
            selectedGroomIndex = PlayerPrefs.GetInt("SelectedGroom");
        }

        foreach (int i in UnlockedIndices("GroomFlowersUnlocked", flowers.Count)) flowers[i].unlocked = true;
        foreach (int i in UnlockedIndices("GroomShoesUnlocked", shoes.Count)) shoes[i].unlocked = true;
        foreach (int i in UnlockedIndices("GroomPantsUnlocked", pants.Count)) pants[i].unlocked = true;
        foreach (int i in UnlockedIndices("GroomShirtsUnlocked", shirts.Count)) shirts[i].unlocked = true;
        foreach (int i in UnlockedIndices("GroomJacketsUnlocked", jackets.Count)) jackets[i].unlocked = true;
        foreach (int i in UnlockedIndices("GroomTiesUnlocked", ties.Count)) ties[i].unlocked = true;
        foreach (int i in UnlockedIndices("GroomBowTiesUnlocked", bowties.Count)) bowties[i].unlocked = true;
    }

    /// <summary>
    /// Rewrites every list's key, "" when nothing is unlocked, and saves at once.
    /// </summary>
    public void SaveUnlockedDataToPrefs()
    {
        PlayerPrefs.SetString("GroomFlowersUnlocked", UnlockedString(flowers.ConvertAll(item => item.unlocked)));
        PlayerPrefs.SetString("GroomShoesUnlocked", UnlockedString(shoes.ConvertAll(item => item.unlocked)));
        PlayerPrefs.SetString("GroomPantsUnlocked", UnlockedString(pants.ConvertAll(item => item.unlocked)));
        PlayerPrefs.SetString("GroomShirtsUnlocked", UnlockedString(shirts.ConvertAll(item => item.unlocked)));
        PlayerPrefs.SetString("GroomJacketsUnlocked", UnlockedString(jackets.ConvertAll(item => item.unlocked)));
        PlayerPrefs.SetString("GroomTiesUnlocked", UnlockedString(ties.ConvertAll(item => item.unlocked)));
        PlayerPrefs.SetString("GroomBowTiesUnlocked", UnlockedString(bowties.ConvertAll(item => item.unlocked)));

        PlayerPrefs.Save();
    }

    /// <summary>
    /// The indices saved under key as "0,2,", each closed by a comma; indices outside 0 to
    /// count - 1 are left out.
    /// </summary>
    static List<int> UnlockedIndices(string key, int count)
    {
        List<int> indices = new List<int>();
        if (!PlayerPrefs.HasKey(key))
        {
            return indices;
        }

        string nextToken = "";
        foreach (char c in PlayerPrefs.GetString(key))
        {
            if (c == ',')
            {
                int index = int.Parse(nextToken);
                if (index >= 0 && index < count)
                {
                    indices.Add(index);
                }
                nextToken = "";
            }
            else
            {
                nextToken += c;
            }
        }
        return indices;
    }

    /// <summary>
    /// With items 0 and 2 unlocked the string is "0,2,".
    /// </summary>
    static string UnlockedString(List<bool> unlocked)
    {
        string unlockedString = "";
        for (int i = 0; i < unlocked.Count; i++)
        {
            if (unlocked[i])
            {
                unlockedString += i + ",";
            }
        }
        return unlockedString;
    }
}
