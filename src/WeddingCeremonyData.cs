/*
 * Serializable sprite sets describe each bride's and groom's body and outfit pieces, plus a
 * background sprite paired with an audio clip. A ScriptableObject asset holds lists of brides and
 * grooms and a selected index for each. LoadDataFromPrefs replaces those indices with values saved
 * in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class WeddingCeremonyGirl
{
    public Sprite torso;
    public Sprite legs;
    
    public Sprite face;
    public Sprite neck;
    public Sprite nose;
    public Sprite eyebrow;
    public Sprite eye;
    public Sprite mouth;

    public Sprite dress;
    public Sprite bracelet;
    public Sprite earrings;
    /// <summary>
    /// Shoes and hair are nested types because each holds two sprites: left and right shoes, or
    /// front and back hair.
    /// </summary>
    public WeddingCeremonyBrideShoes shoes;
    public Sprite tiara;
    public Sprite veil;
    public Sprite bouquet;
    public WeddingCeremonyBrideHair hair;
    public Sprite necklace;
}

[System.Serializable]
public class WeddingCeremonyGroomShoes
{
    public Sprite leftShoe;
    public Sprite rightShoe;
}

[System.Serializable]
public class WeddingCeremonyBrideShoes
{
    public Sprite leftShoe;
    public Sprite rightShoe;
}

[System.Serializable]
public class WeddingCeremonyBrideHair
{
    public Sprite frontHair;
    public Sprite backHair;
}

[System.Serializable]
public class WeddingCeremonyGroom
{
    public Sprite head;
    public Sprite pants;
    public Sprite jacket;
    public Sprite flower;
    public Sprite bowTie;
    public Sprite tie;
    public WeddingCeremonyGroomShoes shoes;
    public Sprite shirt;
}

[CreateAssetMenu(fileName = "WeddingCeremonyData", menuName = "WeddingCeremonyData")]
public class WeddingCeremonyData : ScriptableObject
{
    /// <summary>
    /// Index into brides, set from the "SelectedGirl" key rather than a bride-named key.
    /// </summary>
    public int seletedBrideIndex;
    public int selectedGroomIndex;
    public List<WeddingCeremonyGroom> grooms;
    public List<WeddingCeremonyGirl> brides;

    public void LoadDataFromPrefs()
    {
        // Each key is checked on its own, so a missing key keeps that index's current value
        // instead of resetting it to GetInt's default of 0.
        if (PlayerPrefs.HasKey("SelectedGirl"))
        {
            seletedBrideIndex = PlayerPrefs.GetInt("SelectedGirl");
        }

        if (PlayerPrefs.HasKey("SelectedGroom"))
        {
            selectedGroomIndex = PlayerPrefs.GetInt("SelectedGroom");
        }
    }
}

[System.Serializable]
public class BgAndSound
{
    public Sprite BG;
    public AudioClip sound;
}
