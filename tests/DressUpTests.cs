/*
 * Drives the bride and groom dress-up scenes and the wedding ceremony through Start, Do and
 * Restart, then checks sprites, active flags, lock overlays and PlayerPrefs keys. A pick is saved
 * as its item index minus one under keys such as BrideDress or GroomTie, and the default item #0
 * deletes the key. Picks are kept on the way to the map and deleted on the way home. Clicking a
 * locked item unlocks it into a comma-terminated index list that survives a restart.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Bride dress-up, groom dress-up, wedding ceremony.
public class DressUpTests : PlayerTest
{
    const string Bride = "Canvas/MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder";
    /// <summary>
    /// The path contains spaces and is wrapped in double quotes. The quoted form goes into Do
    /// command strings, and each lookup of it through At trims the quotes first.
    /// </summary>
    const string BrideItems = "\"Canvas/MenuHolder/AnimationHolder/DressUpInterface/ButtonsHolder/AnimationHolder/Category Items Scroll/Viewport/Content\"";
    const string Groom = "Canvas/MainMenu/AnimationHolder/Groom";
    const string Items = "Canvas/MainMenu/AnimationHolder/CategoryItemsScroll/Viewport/Content";
    const string Cake = "Canvas/MainMenu/AnimationHolder/Cake";

    /// <summary>
    /// Sprite reads the Image's sprite name and Active the object's own active flag, both resolved
    /// through Player.Resolve.
    /// </summary>
    static string Sprite(string path) => At<Image>(path).sprite.name;
    static bool Active(string path) => At(path).activeSelf;
    /// <summary>
    /// Child #1 of an item is read as its lock overlay, so active means locked. For example,
    /// Locked(Items, 3) reads Items/#3/#1. Trimming quotes lets one helper take both BrideItems and
    /// Items.
    /// </summary>
    static bool Locked(string items, int child) => At(items.Trim('"') + $"/#{child}/#1").activeSelf;

    [Fact]
    public void BridePicksAreShownSavedResetAndUnlocked()
    {
        // With no picks saved, the bride shows the Bride1 defaults, the lipstick being a RawImage
        // texture rather than a sprite.
        Start("BrideDressUp");
        Assert.Equal("Bride1Legs", Sprite(Bride + "/Legs"));
        Assert.Equal("Bride1DefaultDress", Sprite(Bride + "/Legs/Body/Dress"));
        Assert.Equal("Bride1Mouth", At<RawImage>(Bride + "/Legs/Body/Neck/Head/MouthHolder/MouthClosedHappyLipStick").texture.name);

        // Each of the nine categories fills the list with four items, of which #2 starts unlocked
        // and #3 locked.
        foreach (var category in new[] { "Dress", "Shoes", "Necklace", "Earrings", "Bracelet", "Hair", "Tiaras", "Bouqets", "Veils" })
        {
            Do($"call BrideDressUpGameManager Open{category}Category");
            Assert.Equal(4, At(BrideItems.Trim('"')).transform.childCount);
            Assert.False(Locked(BrideItems, 2));
            Assert.True(Locked(BrideItems, 3));
        }

        // Item #2 is saved as 1 and shows Dress2, so the stored value is the item index minus one.
        // Item #0 shows the default and deletes the key rather than saving 0.
        Do("call BrideDressUpGameManager OpenDressCategory", $"click {BrideItems}/#2");
        Assert.Equal("Dress2", Sprite(Bride + "/Legs/Body/Dress"));
        Assert.True(At<ParticleSystem>(Bride + "/Legs/Body/Dress/Particle").isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("BrideDress"));
        Do($"click {BrideItems}/#0");
        Assert.Equal("Bride1DefaultDress", Sprite(Bride + "/Legs/Body/Dress"));
        Assert.False(PlayerPrefs.HasKey("BrideDress"));

        // Clicking locked #3 unlocks it after the 0.5 s wait, and the third click wears the opened
        // dress. The unlock lists gain index 2, which is item #3.
        Do("call BrideDressUpGameManager OpenShoesCategory", $"click {BrideItems}/#3", "wait 0.5",
            "call BrideDressUpGameManager OpenDressCategory", $"click {BrideItems}/#3", "wait 0.5", $"click {BrideItems}/#3");
        Assert.Contains("ad: ShowAd Reward 1 解锁dresses", Output);
        Assert.False(Locked(BrideItems, 3));
        Assert.Equal("Dress3", Sprite(Bride + "/Legs/Body/Dress"));
        Assert.Equal("0,1,2,", PlayerPrefs.GetString("GirlDressesUnlocked"));
        Assert.Equal("0,1,2,", PlayerPrefs.GetString("GirlShoesUnlocked"));

        // Restart saves PlayerPrefs first, so the dress and the shoe unlock must come back from
        // storage.
        Restart("BrideDressUp");
        Assert.Equal("Dress3", Sprite(Bride + "/Legs/Body/Dress"));
        Do("call BrideDressUpGameManager OpenShoesCategory");
        Assert.False(Locked(BrideItems, 3));
        // Scene loads are delayed, hence the 1.1 s wait before reading the active scene.
        Do("call BrideDressUpGameManager LoadNextLevel", "wait 1.1");
        Assert.Equal("GroomChoose", Scene);
    }

    [Fact]
    public void BrideBackToHomeForgetsThePicksAndBackToMapKeepsThem()
    {
        Start("BrideDressUp");
        // BackToMap keeps the hair pick: after a fresh Start the second front hair shows and
        // BackHair1 is hidden.
        Do("call BrideDressUpGameManager OpenHairCategory", $"click {BrideItems}/#2", "call BrideDressUpGameManager BackToMap", "wait 1.1");
        Assert.Equal("MapScene", Scene);
        Start("BrideDressUp");
        Assert.Equal("HairFront2", Sprite(Bride + "/Legs/Body/Neck/Head/HairFront"));
        Assert.False(Active(Bride + "/BackHair1"));
        Do("key escape");
        Assert.False(Active("CanvasPromotion/CrossPromotionOfferwall"));
        // BackToHome deletes the saved hair key.
        Do("call BrideDressUpGameManager BackToHome", "wait 1.1");
        Assert.Equal("HomeScene", Scene);
        Assert.False(PlayerPrefs.HasKey("BrideHair"));
    }

    [Fact]
    public void GroomPicksTieRuleAndUnlocksThatLast()
    {
        // SelectedGroom 1 selects the Groom2 sprites. GroomPants is saved only to show that
        // entering the scene deletes it.
        PlayerPrefs.SetInt("SelectedGroom", 1);
        PlayerPrefs.SetInt("GroomPants", 0);
        PlayerPrefs.Save();
        Start("GroomDressUp");
        Assert.False(PlayerPrefs.HasKey("GroomPants"));
        Assert.Equal("Groom2Head", Sprite(Groom + "/Head"));
        Assert.Equal("Groom2LeftHand", Sprite(Groom + "/LeftHand"));
        Assert.True(Active(Groom + "/BowTie"));
        Assert.False(Active(Groom + "/Tie"));

        // Ties and bow ties share one seven-item list: #1 shows Tie1 and saves GroomTie 0, #5
        // shows BowTie2, and each choice hides the other kind.
        Do("call GroomDressUpGameManager OpenTiesCategory");
        Assert.Equal(7, At(Items).transform.childCount);
        Do($"click {Items}/#1");
        Assert.Equal("Tie1", Sprite(Groom + "/Tie"));
        Assert.False(Active(Groom + "/BowTie"));
        Assert.Equal(0, PlayerPrefs.GetInt("GroomTie"));
        Do($"click {Items}/#5");
        Assert.Equal("BowTie2", Sprite(Groom + "/BowTie"));
        Assert.False(Active(Groom + "/Tie"));
        // Item #0 brings back the default bow tie and clears both the tie key and the bow-tie key.
        Do($"click {Items}/#0");
        Assert.Equal("Groom2DefaultBowTie", Sprite(Groom + "/BowTie"));
        Assert.False(PlayerPrefs.HasKey("GroomTie") || PlayerPrefs.HasKey("GroomBowTie"));

        // A locked #3 is clicked, given 0.5 s to unlock, and clicked again to wear it. The shoes'
        // #3 is only unlocked, and both unlocks must survive the restart.
        Do("call GroomDressUpGameManager OpenPantsCategory", $"click {Items}/#3", "wait 0.5", $"click {Items}/#3",
            "call GroomDressUpGameManager OpenShoesCategory", $"click {Items}/#3", "wait 0.5");
        Assert.Equal("Pants3", Sprite(Groom + "/Pants"));
        Assert.False(Locked(Items, 3));
        Restart("GroomDressUp");
        Do("call GroomDressUpGameManager OpenPantsCategory");
        Assert.False(Locked(Items, 3));
        Do("call GroomDressUpGameManager OpenShoesCategory");
        Assert.False(Locked(Items, 3));

        Do("call GroomDressUpGameManager OpenFlowersCategory", $"click {Items}/#1", "call GroomDressUpGameManager BackToHome", "wait 1.1");
        Assert.False(PlayerPrefs.HasKey("GroomFlower"));
        Start("GroomDressUp");
        Do("call GroomDressUpGameManager LoadNextLevel", "wait 1.1");
        Assert.Equal("CakeMaker", Scene);
    }

    [Fact]
    public void ATiePickedAfterABowTieIsWhatTheCeremonyShows()
    {
        // The last pick, a tie after a bow tie, is what the ceremony reads.
        Start("GroomDressUp");
        Do("call GroomDressUpGameManager OpenTiesCategory", $"click {Items}/#5", $"click {Items}/#1");
        Start("WeddingCeremony");
        Assert.Equal("Tie1", Sprite(Groom + "/Tie"));
        Assert.False(Active(Groom + "/BowTie"));
    }

    [Fact]
    public void CeremonyShowsSavedOrDefaultPicksAndForgetsThemGoingHome()
    {
        // Each saved value shows the sprite one above it: BrideDress 1 shows Dress2, GroomTie 2
        // shows Tie3, and CakeBase 1 shows CakeBase2. Unsaved parts with a default show it, and
        // the third layer's flowers stay hidden.
        PlayerPrefs.SetInt("BrideDress", 1);
        PlayerPrefs.SetInt("GroomTie", 2);
        PlayerPrefs.SetInt("CakeBase", 1);
        PlayerPrefs.Save();
        Start("WeddingCeremony");
        Assert.Equal("Dress2", Sprite(Bride + "/Legs/Body/Dress"));
        Assert.Equal("Bride1DefaultVeil", Sprite(Bride + "/Veil"));
        Assert.Equal("Tie3", Sprite(Groom + "/Tie"));
        Assert.False(Active(Groom + "/BowTie"));
        Assert.Equal("CakeBase2", Sprite(Cake + "/CakeBase"));
        Assert.Equal("DefaultCakeLayer", Sprite(Cake + "/SecondCakeLayer"));
        Assert.False(Active(Cake + "/ThirdCakeLayer/Flowers"));
        Assert.True(Active("Canvas/InterfaceHolder/MenuHolder/AnimationHolder/ButtonsHolder/AnimationHolder/ButtonConffetii"));

        // ChangeBG also swaps the clip on the shoutVoice source. After three calls in all, the
        // church background is back.
        Do("call WeddingCeremonyGameManager ChangeBG");
        Assert.Equal("SeasideBackground", Sprite("Canvas/MainMenu/AnimationHolder/BG"));
        Assert.Equal("SeasideWaves", At<AudioSource>("SoundManager/shoutVoice").clip.name);
        Do("call WeddingCeremonyGameManager ChangeBG", "call WeddingCeremonyGameManager ChangeBG");
        Assert.Equal("ChurchBackground", Sprite("Canvas/MainMenu/AnimationHolder/BG"));
        Do("call WeddingCeremonyGameManager PlayStopConffetti");
        Assert.True(At<AudioSource>("SoundManager/applause").isPlaying);

        // Going home deletes the three keys the scene read.
        Do("call WeddingCeremonyGameManager BackToHome", "wait 1.1");
        Assert.Equal("HomeScene", Scene);
        Assert.False(PlayerPrefs.HasKey("BrideDress") || PlayerPrefs.HasKey("GroomTie") || PlayerPrefs.HasKey("CakeBase"));
    }

    [Fact]
    public void CeremonyHidesWhatHasNoPickNorDefaultAndASavedBowTieWins()
    {
        // Girl 2 shows her default dress but no veil. With both GroomTie and GroomBowTie saved,
        // the bow tie wins, and SoundOn 0 leaves the confetti button hidden.
        PlayerPrefs.SetInt("SelectedGirl", 1);
        PlayerPrefs.SetInt("GroomTie", 0);
        PlayerPrefs.SetInt("GroomBowTie", 1);
        PlayerPrefs.SetInt("SoundOn", 0);
        PlayerPrefs.Save();
        Start("WeddingCeremony");
        Assert.False(Active(Bride + "/Veil"));
        Assert.Equal("Bride2DefaultDress", Sprite(Bride + "/Legs/Body/Dress"));
        Assert.Equal("BowTie2", Sprite(Groom + "/BowTie"));
        Assert.False(Active(Groom + "/Tie"));
        Assert.False(Active("Canvas/InterfaceHolder/MenuHolder/AnimationHolder/ButtonsHolder/AnimationHolder/ButtonConffetii"));

        Do("call WeddingCeremonyGameManager GroomChoose", "wait 1.1");
        Assert.Equal("GroomChoose", Scene);
        Start("WeddingCeremony");
        // Two escapes and a wait end on the map, which keeps the saved bow tie.
        Do("key escape", "key escape", "wait 1.1");
        Assert.Equal("MapScene", Scene);
        Assert.True(PlayerPrefs.HasKey("GroomBowTie"));
    }
}
