/*
 * A ScriptableObject asset holding the salon's girl characters, the textures, sprites and colors
 * offered for painting, and the selected girl index. LoadDataFromPrefs replaces that index from
 * PlayerPrefs. The small serializable classes group one girl's parts, a lip texture with its color
 * sprite, and an eyebrow texture with its color.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "MakeUpSalonData", menuName = "MakeUpSalonData")]
public class MakeUpSalonData : ScriptableObject
{
    [Header("Girls")]
    public int selectedGirlIndex;
    public List<MakeUpGirl> characters;

    [Header("Make Up Scripts")]
    public Texture2D lipGloss;
    public Texture2D blushGloss;

    [Header("For AMPs")]
    public List<Lips> lips;
    public List<Sprite> eyes;
    public List<Eyebrow> eyebrowsType1;
    public List<Eyebrow> eyebrowsType2;
    public List<Eyebrow> eyebrowsType3;
    public List<Eyebrow> eyebrowsType4;
    public List<Texture2D> eyeLiners;
    public List<Texture2D> eyeLashes;
    public Texture2D eyeShadowTexture;
    public List<Color> eyeShadowColors;

    public void LoadDataFromPrefs()
    {
        // Without this check GetInt would return 0 for a missing key; with it, the value
        // serialized in the asset stays until a selection has been saved.
        if (PlayerPrefs.HasKey("SelectedGirl"))
        {
            selectedGirlIndex = PlayerPrefs.GetInt("SelectedGirl");
        }
    }
}

[System.Serializable]
public class MakeUpGirl
{
    public Sprite torso;
    public Sprite face;
    public Sprite neck;
    public Sprite nose;
    public Texture2D eyebrow;
    public Sprite eye;
    public Texture2D mouth;
    public Texture2D eyeLash;
}

[System.Serializable]
public class Lips
{
    public Texture2D texture;
    public Sprite colorSprite;

}

[System.Serializable]
public class Eyebrow
{
    public Texture2D texture;
    public Color color;
}
