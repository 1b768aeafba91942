/*
 * Builds bride, groom and cake data objects with ScriptableObject.CreateInstance, whose stub runs
 * no field initializers, so the helpers fill every list by hand. The tests save unlock flags to
 * PlayerPrefs and load them into fresh objects, checking which flags end up on. PlayerPrefs and
 * Application.persistentDataPath are static and shared, which is why the assembly turns off
 * parallel tests.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Unlock flags saved as "0,2," lists and loaded back; selected indices read when saved.
public class DataTests
{
    public DataTests()
    {
        // xUnit builds a new instance for each test, so each test starts on an empty folder:
        // PlayerPrefs sees a path it has not loaded, drops its dictionaries and finds no saved
        // file.
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
    }

    static List<DressUpItem> Items(params bool[] unlocked) => new List<bool>(unlocked).ConvertAll(u => new DressUpItem { unlocked = u });

    static BrideDressUpData Bride(bool unlockedThird)
    {
        var data = ScriptableObject.CreateInstance<BrideDressUpData>();
        data.dresses = Items(true, false, unlockedThird);
        data.bracelets = Items(false); data.earrings = Items(false); data.tiaras = Items(false);
        data.veils = Items(false); data.bouquets = Items(false); data.necklaces = Items(false);
        data.shoes = new List<Shoes> { new Shoes() };
        data.hairs = new List<Hair> { new Hair { unlocked = true } };
        return data;
    }

    [Fact]
    public void BrideUnlocksAreSavedAndLoadedBack()
    {
        Bride(true).SaveUnlockedDataToPrefs();
        // Dresses true, false, true give the indices of the unlocked ones, each followed by a
        // comma: 0,2,.
        Assert.Equal("0,2,", PlayerPrefs.GetString("GirlDressesUnlocked"));
        Assert.Equal("0,", PlayerPrefs.GetString("GirlHairsUnlocked"));

        var loaded = Bride(false);
        loaded.LoadDataFromPrefs();
        Assert.Equal(new[] { true, false, true }, loaded.dresses.ConvertAll(d => d.unlocked));
        Assert.True(loaded.hairs[0].unlocked);
        Assert.False(loaded.shoes[0].unlocked);
    }

    [Fact]
    public void LoadingIgnoresIndicesOutOfRangeAndOnlyTurnsFlagsOn()
    {
        // Index 7 is past the three dresses and is skipped. Index 1 turns the second dress on, and
        // the third stays on because loading never turns a flag off.
        PlayerPrefs.SetString("GirlDressesUnlocked", "1,7,");
        PlayerPrefs.SetString("UnlockedRings", "5,");
        var bride = Bride(true);
        bride.LoadDataFromPrefs();
        Assert.Equal(new[] { true, true, true }, bride.dresses.ConvertAll(d => d.unlocked));

        var cake = Cake();
        cake.LoadDataFromPrefs();
        // Ring 5 is past the two rings, so both keep the flags they were built with.
        Assert.Equal(new[] { false, true }, cake.cakeRings.ConvertAll(i => i.unlocked));

        // A negative index is skipped as well, while 2 unlocks the third bow tie.
        PlayerPrefs.SetString("GroomBowTiesUnlocked", "-1,2,");
        var groom = Groom();
        groom.LoadDataFromPrefs();
        Assert.Equal(new[] { true, false, true }, groom.bowties.ConvertAll(i => i.unlocked));
    }

    static CakeMakerData Cake()
    {
        var data = ScriptableObject.CreateInstance<CakeMakerData>();
        // Each call builds new items, so no two categories share one; the second item always
        // starts unlocked.
        List<CakeItem> two() => new List<CakeItem> { new CakeItem(), new CakeItem { unlocked = true } };
        data.cakeLayers = two(); data.cakeBases = two(); data.cakeDecorations = two(); data.cakeRings = two();
        data.cakeFigures = two(); data.cakeFlowers = two(); data.cakeRibbons = two(); data.cakeToppings = two();
        return data;
    }

    [Fact]
    public void CakeUnlocksAreSavedAndLoadedBack()
    {
        var cake = Cake();
        cake.cakeFigures[0].unlocked = true;
        cake.SaveUnlockedDataToPrefs();
        Assert.Equal("0,1,", PlayerPrefs.GetString("UnlockedFigures"));

        var loaded = Cake();
        loaded.LoadDataFromPrefs();
        Assert.True(loaded.cakeFigures[0].unlocked);
        // The layers were saved as 1, only, so the first layer stays locked after loading.
        Assert.False(loaded.cakeLayers[0].unlocked);
    }

    static GroomDressUpData Groom()
    {
        var data = ScriptableObject.CreateInstance<GroomDressUpData>();
        List<GroomDressUpItem> three() => new List<GroomDressUpItem> { new GroomDressUpItem { unlocked = true }, new GroomDressUpItem(), new GroomDressUpItem() };
        data.flowers = three(); data.pants = three(); data.shirts = three(); data.jackets = three(); data.ties = three(); data.bowties = three();
        data.shoes = new List<GroomShoes> { new GroomShoes(), new GroomShoes() };
        data.selectedGroomIndex = 1;
        return data;
    }

    [Fact]
    public void GroomUnlocksAreSavedAndLoadedBack()
    {
        var groom = Groom();
        groom.bowties[2].unlocked = true;
        groom.shoes[1].unlocked = true;
        groom.SaveUnlockedDataToPrefs();
        Assert.Equal("0,2,", PlayerPrefs.GetString("GroomBowTiesUnlocked"));

        // Index 9 added to the saved ties list is past the three ties and changes nothing.
        PlayerPrefs.SetString("GroomTiesUnlocked", PlayerPrefs.GetString("GroomTiesUnlocked") + "9,");
        var loaded = Groom();
        loaded.LoadDataFromPrefs();
        Assert.Equal(new[] { true, false, true }, loaded.bowties.ConvertAll(i => i.unlocked));
        Assert.Equal(new[] { false, true }, loaded.shoes.ConvertAll(i => i.unlocked));
        Assert.Equal(new[] { true, false, false }, loaded.ties.ConvertAll(i => i.unlocked));
    }

    [Fact]
    public void SelectedIndicesAreReadWhenSavedAndKeptOtherwise()
    {
        var groom = Groom();
        var spa = ScriptableObject.CreateInstance<SpaSalonData>();
        var ceremony = ScriptableObject.CreateInstance<WeddingCeremonyData>();
        spa.selectedGirlIndex = 1;
        // With no SelectedGirl or SelectedGroom key saved, loading keeps the indices already set,
        // here 1.
        groom.LoadDataFromPrefs();
        spa.LoadDataFromPrefs();
        ceremony.LoadDataFromPrefs();
        Assert.Equal(1, groom.selectedGroomIndex);
        Assert.Equal(1, spa.selectedGirlIndex);

        // Once the keys exist, spa and make-up take the girl's index and groom and ceremony take
        // the groom's, all 0 here.
        PlayerPrefs.SetInt("SelectedGirl", 0);
        PlayerPrefs.SetInt("SelectedGroom", 0);
        var makeUp = ScriptableObject.CreateInstance<MakeUpSalonData>();
        makeUp.selectedGirlIndex = 1;
        groom.LoadDataFromPrefs();
        spa.LoadDataFromPrefs();
        makeUp.LoadDataFromPrefs();
        ceremony.LoadDataFromPrefs();
        Assert.Equal(0, groom.selectedGroomIndex);
        Assert.Equal(0, spa.selectedGirlIndex);
        Assert.Equal(0, makeUp.selectedGirlIndex);
        Assert.Equal(0, ceremony.selectedGroomIndex);
    }

    [Fact]
    public void CopyConstructorsShareTheLists()
    {
        var bride = Bride(false);
        var cake = Cake();
        // A change made through the copy shows in the original, so the copy holds the original's
        // own items.
        new BrideDressUpData(bride).dresses[1].unlocked = true;
        new CakeMakerData(cake).cakeBases[0].unlocked = true;
        Assert.True(bride.dresses[1].unlocked);
        Assert.True(cake.cakeBases[0].unlocked);
    }
}
