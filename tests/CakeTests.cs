/*
 * Plays the CakeMaker scene through the PlayerTest helpers. It clicks entries of the category list
 * and checks the sprites on the cake, the saved prefs and the ad-gated unlock, then checks that
 * the picks are still shown after the move to WeddingCeremony.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Cake maker.
public class CakeTests : PlayerTest
{
    const string Cake = "Canvas/MainMenu/AnimationHolder/Cake";
    const string Items = "Canvas/MainMenu/AnimationHolder/CategoryItemsScroll/Viewport/Content";

    static string Sprite(string path) => At<Image>(path).sprite.name;

    [Fact]
    public void PicksAreShownSavedUnlockedAndReachTheCeremony()
    {
        PlayerPrefs.SetInt("CakeFlowers", 0);
        PlayerPrefs.Save();
        Start("CakeMaker");
        // A flower pick saved before the scene starts is deleted once it starts, so the cake opens
        // with no flowers.
        Assert.False(PlayerPrefs.HasKey("CakeFlowers"));
        Assert.Equal("DefaultCakeBase", Sprite(Cake + "/CakeBase"));
        Assert.False(At(Cake + "/ThirdCakeLayer/Flowers").activeSelf);

        Do("call CakeMakerGameManager OpenLayersCategory", $"click {Items}/#2");
        Assert.Equal(4, At(Items).transform.childCount);
        Assert.True(At(Items + "/#3/#1").activeSelf);
        Assert.Contains("Open", At<Animator>("Canvas/MainMenu/AnimationHolder/CategoryItemsScroll").triggers);
        // Clicking #2 among the layers saves CakeLayer as 1 and shows CakeLayer2 on both the first
        // and the third layer.
        Assert.Equal("CakeLayer2", Sprite(Cake + "/FirstCakeLayer"));
        Assert.Equal("CakeLayer2", Sprite(Cake + "/ThirdCakeLayer"));
        Assert.Equal(1, PlayerPrefs.GetInt("CakeLayer"));

        // Clicking the locked #3 twice, half a second apart, is expected to show a rewarded ad.
        // After that its lock is hidden and the saved list of unlocked flowers reads 0,1,2,.
        Do("call CakeMakerGameManager OpenFlowersCategory", $"click {Items}/#3", "wait 0.5", $"click {Items}/#3");
        Assert.Contains("ad: ShowAd Reward 1", Output);
        Assert.False(At(Items + "/#3/#1").activeSelf);
        Assert.Equal("0,1,2,", PlayerPrefs.GetString("UnlockedFlowers"));
        Assert.True(At(Cake + "/ThirdCakeLayer/Flowers").activeSelf);
        Assert.Equal("CakeFlowers3", Sprite(Cake + "/ThirdCakeLayer/Flowers"));
        Do($"click {Items}/#0");
        Assert.False(At(Cake + "/ThirdCakeLayer/Flowers").activeSelf);
        Assert.False(PlayerPrefs.HasKey("CakeFlowers"));

        // The wait of 1.1 seconds covers the scene change.
        Do("call CakeMakerGameManager OpenRingsCategory", $"click {Items}/#1", "call CakeMakerGameManager LoadNextLevel", "wait 1.1");
        Assert.Equal("WeddingCeremony", Scene);
        Assert.Equal("CakeLayer2", Sprite(Cake + "/SecondCakeLayer"));
        Assert.Equal("CakeRing1", Sprite(Cake + "/FirstCakeLayer/Ring"));
        Assert.Equal("DefaultCakeBase", Sprite(Cake + "/CakeBase"));
    }
}
