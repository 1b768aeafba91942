/*
 * Checks that lash PNGs written into the data folder reach the matching eye in both scenes, and
 * that unlocking bow tie #6 hides only that item's lock.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The left eyelash and the bow-tie lock.
public class SlipTests : PlayerTest
{
    const string Eyes = "Canvas/MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Neck/Head/EyesHolder";
    const string Items = "Canvas/MainMenu/AnimationHolder/CategoryItemsScroll/Viewport/Content";

    /// <summary>
    /// Creates the data folder if needed and writes a 2×2 PNG of one colour, so any pixel read back
    /// shows which file an eye got.
    /// </summary>
    void SaveLash(string file, Color color)
    {
        var texture = new Texture2D(2, 2);
        texture.SetPixels(new[] { color, color, color, color });
        File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(folder).FullName, file), texture.EncodeToPNG());
    }

    [Fact]
    public void EachLashFileEndsOnItsOwnEye()
    {
        SaveLash("EyeLashLeft.png", new Color(1, 0, 0, 1));
        SaveLash("EyeLashRight.png", new Color(0, 0, 1, 1));
        foreach (var scene in new[] { "BrideDressUp", "WeddingCeremony" })
        {
            Start(scene);
            Assert.Equal(new Color(1, 0, 0, 1), ((Texture2D)At<RawImage>(Eyes + "/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash").texture).GetPixel(0, 0));
            Assert.Equal(new Color(0, 0, 1, 1), ((Texture2D)At<RawImage>(Eyes + "/EyeHolderRight/EyeLashesAndLiner/EyeLash").texture).GetPixel(0, 0));
        }
    }

    [Fact]
    public void UnlockingABowTieHidesItsOwnLock()
    {
        Start("GroomDressUp");
        Do("call GroomDressUpGameManager OpenTiesCategory", $"click {Items}/#6", "wait 0.5");
        Assert.False(At(Items + "/#6/#1").activeSelf);
        Assert.True(At(Items + "/#3/#1").activeSelf);
        Assert.False(At(Items + "/#1/#1").activeSelf);
        // Substring(4) skips the first four characters of the list; what follows must be "2,", the
        // index item #6 is saved under.
        Assert.Equal("2,", PlayerPrefs.GetString("GroomBowTiesUnlocked").Substring(4));
    }
}
