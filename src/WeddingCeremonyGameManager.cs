/*
 * Rebuilds the finished wedding scene from what the player chose earlier, then handles the
 * background cycling, sounds and scene changes on that screen. Start first calls LoadDataFromPrefs
 * on the bride and groom data, then dresses the bride, the groom and the cake. Most slots have a
 * saved index in PlayerPrefs that picks a list entry; without one, the slot falls back to a
 * default sprite, or is hidden when there is no default. Makeup is read instead from PNG files in
 * Application.persistentDataPath. All scene objects are found by fixed hierarchy paths under
 * "Canvas", so renaming or moving a UI object breaks the lookup for that slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

/// <summary>
/// Each public method is a separate entry point, meant for Unity's Start and Update callbacks or
/// for UI events, and none of them keeps state between calls except BgIndex.
/// </summary>
public class WeddingCeremonyGameManager : MonoBehaviour
{
    /// <summary>
    /// Bride lists and per-character defaults; Start calls its LoadDataFromPrefs before any bride
    /// method reads selectedGirlIndex.
    /// </summary>
    public BrideDressUpData brideData;
    /// <summary>
    /// Groom lists and per-character defaults; Start calls its LoadDataFromPrefs before GroomSkin
    /// and LoadGroomClothes read selectedGroomIndex.
    /// </summary>
    public GroomDressUpData groomData;
    /// <summary>
    /// Cake part lists and default sprites; unlike the bride and groom data, nothing here loads it
    /// from prefs, because LoadCake reads each cake key from PlayerPrefs itself.
    /// </summary>
    public CakeMakerData cakeData;

    /// <summary>
    /// Backgrounds that ChangeBG cycles through; each entry pairs a BG sprite with a sound clip.
    /// </summary>
    public List<BgAndSound> backgrounds;
    /// <summary>
    /// Position in backgrounds. It starts at the int default of 0 and is never set at startup, so
    /// the first ChangeBG shows entry 1, not entry 0.
    /// </summary>
    private int BgIndex;
    /// <summary>
    /// Unity calls this once. The order matters: both LoadDataFromPrefs calls must come before
    /// LoadBride and LoadGroom, since those index characters by the selected index fields.
    /// </summary>
    public void Start()
    {
        groomData.LoadDataFromPrefs();
        brideData.LoadDataFromPrefs();
        LoadBride();
        LoadGroom();
        LoadCake();
        // Everything about the sound manager is skipped when no SoundManager instance exists, so
        // the scene still loads when started on its own.
        if (SoundManager.Instance != null)
        {
            // With sound off (soundOn equals 0), the confetti button is hidden. Its path runs
            // under InterfaceHolder rather than MainMenu, unlike the other lookups in this class.
            if (SoundManager.soundOn == 0)
            {
                GameObject.Find("Canvas").transform.Find("InterfaceHolder/MenuHolder/AnimationHolder/ButtonsHolder/AnimationHolder/ButtonConffetii").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Advances to the next background and plays its paired sound. It assumes backgrounds has at
    /// least one entry.
    /// </summary>
    public void ChangeBG()
    {
        // The index wraps to 0 when it reaches the count. With three backgrounds, successive calls
        // go 0→1, 1→2, 2→0.
        BgIndex++;
        if (BgIndex == backgrounds.Count)
        {
            BgIndex = 0;
        }
        GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/BG").GetComponent<Image>().sprite = backgrounds[BgIndex].BG;
        // The sprite changes even without a SoundManager; only the sound is skipped then.
        if (SoundManager.Instance != null)
        {
            // Setting the clip on shoutVoice and then calling Play replaces any sound still
            // playing from an earlier background.
            SoundManager.Instance.shoutVoice.clip = backgrounds[BgIndex].sound;
            SoundManager.Instance.shoutVoice.Play();
        }
    }

    /// <summary>
    /// Despite the name, this only plays the applause.
    /// </summary>
    public void PlayStopConffetti()
    {
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.applause.Play();
        }
    }

    /// <summary>
    /// The skin goes first, then the clothes. The two methods touch different children of the Groom
    /// object, so the order only affects readability.
    /// </summary>
    public void LoadGroom()
    {
        GroomSkin();
        LoadGroomClothes();
    }

    /// <summary>
    /// The body parts are set first, then the makeup, then the clothes. Each step writes to its own
    /// child objects under PrincessFinalDressUp.
    /// </summary>
    public void LoadBride()
    {
        DefaultSkin();
        LoadBrideMakeUp();
        LoadBrideClothes();
    }

    /// <summary>
    /// Makeup comes from PNG files saved on the device, not from PlayerPrefs indexes. Lipstick and
    /// eyebrows fall back to character textures, while eye and blush parts keep whatever the scene
    /// already shows.
    /// </summary>
    public void LoadBrideMakeUp()
    {
        DefaultLipstick();
        DefaultEyeBrows();
        DefaultEye();
        DefaultBlush();
    }

    /// <summary>
    /// Every cake part follows the same three steps: a PlayerPrefs key holding a list index, then
    /// the matching default sprite in cakeData, then hiding the part. The saved int is used
    /// directly as a list index, so it must lie within that list's range.
    /// </summary>
    public void LoadCake()
    {
        Transform CakeHolder = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/Cake");
        // The base is activated explicitly in both sprite branches, so it reappears even if the
        // scene had it disabled.
        if (PlayerPrefs.HasKey("CakeBase"))
        {
            CakeHolder.Find("CakeBase").gameObject.SetActive(true);
            CakeHolder.Find("CakeBase").GetComponent<Image>().sprite = cakeData.cakeBases[PlayerPrefs.GetInt("CakeBase")].sprite;
        }
        else if (cakeData.defaultCakeBaseSprite != null)
        {
            CakeHolder.Find("CakeBase").gameObject.SetActive(true);
            CakeHolder.Find("CakeBase").GetComponent<Image>().sprite = cakeData.defaultCakeBaseSprite;
        }
        else
        {
            CakeHolder.Find("CakeBase").gameObject.SetActive(false);
        }

        // One saved layer index dresses all three tiers alike. These branches never call
        // SetActive(true), so the tiers keep their active state from the scene unless the final
        // else hides them.
        if (PlayerPrefs.HasKey("CakeLayer"))
        {
            CakeHolder.Find("FirstCakeLayer").GetComponent<Image>().sprite = cakeData.cakeLayers[PlayerPrefs.GetInt("CakeLayer")].sprite;
            CakeHolder.Find("SecondCakeLayer").GetComponent<Image>().sprite = cakeData.cakeLayers[PlayerPrefs.GetInt("CakeLayer")].sprite;
            CakeHolder.Find("ThirdCakeLayer").GetComponent<Image>().sprite = cakeData.cakeLayers[PlayerPrefs.GetInt("CakeLayer")].sprite;
        }
        else if (cakeData.defaultCakeLayerSprite != null)
        {
            CakeHolder.Find("FirstCakeLayer").GetComponent<Image>().sprite = cakeData.defaultCakeLayerSprite;
            CakeHolder.Find("SecondCakeLayer").GetComponent<Image>().sprite = cakeData.defaultCakeLayerSprite;
            CakeHolder.Find("ThirdCakeLayer").GetComponent<Image>().sprite = cakeData.defaultCakeLayerSprite;
        }
        else
        {
            CakeHolder.Find("FirstCakeLayer").gameObject.SetActive(false);
            CakeHolder.Find("SecondCakeLayer").gameObject.SetActive(false);
            CakeHolder.Find("ThirdCakeLayer").gameObject.SetActive(false);
        }

        // The topping key holds one index, which is applied to the topping child of each of the
        // three tiers.
        if (PlayerPrefs.HasKey("CakeToppings"))
        {
            CakeHolder.Find("FirstCakeLayer/FirstCakeLayerTopping").gameObject.SetActive(true);
            CakeHolder.Find("SecondCakeLayer/SecondCakeLayerTopping").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/ThirdCakeLayerTopping").gameObject.SetActive(true);
            CakeHolder.Find("FirstCakeLayer/FirstCakeLayerTopping").GetComponent<Image>().sprite = cakeData.cakeToppings[PlayerPrefs.GetInt("CakeToppings")].sprite;
            CakeHolder.Find("SecondCakeLayer/SecondCakeLayerTopping").GetComponent<Image>().sprite = cakeData.cakeToppings[PlayerPrefs.GetInt("CakeToppings")].sprite;
            CakeHolder.Find("ThirdCakeLayer/ThirdCakeLayerTopping").GetComponent<Image>().sprite = cakeData.cakeToppings[PlayerPrefs.GetInt("CakeToppings")].sprite;
        }
        else if (cakeData.defaultCakeToppingSprite != null)
        {
            CakeHolder.Find("FirstCakeLayer/FirstCakeLayerTopping").gameObject.SetActive(true);
            CakeHolder.Find("SecondCakeLayer/SecondCakeLayerTopping").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/ThirdCakeLayerTopping").gameObject.SetActive(true);
            CakeHolder.Find("FirstCakeLayer/FirstCakeLayerTopping").GetComponent<Image>().sprite = cakeData.defaultCakeToppingSprite;
            CakeHolder.Find("SecondCakeLayer/SecondCakeLayerTopping").GetComponent<Image>().sprite = cakeData.defaultCakeToppingSprite;
            CakeHolder.Find("ThirdCakeLayer/ThirdCakeLayerTopping").GetComponent<Image>().sprite = cakeData.defaultCakeToppingSprite;
        }
        else
        {
            CakeHolder.Find("FirstCakeLayer/FirstCakeLayerTopping").gameObject.SetActive(false);
            CakeHolder.Find("SecondCakeLayer/SecondCakeLayerTopping").gameObject.SetActive(false);
            CakeHolder.Find("ThirdCakeLayer/ThirdCakeLayerTopping").gameObject.SetActive(false);
        }

        // The decoration sits only on the third, top tier.
        if (PlayerPrefs.HasKey("CakeDecoration"))
        {
            CakeHolder.Find("ThirdCakeLayer/Decoration").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/Decoration").GetComponent<Image>().sprite = cakeData.cakeDecorations[PlayerPrefs.GetInt("CakeDecoration")].sprite;
        }
        else if (cakeData.defaultCake3rdLayerDecorationSprite != null)
        {
            CakeHolder.Find("ThirdCakeLayer/Decoration").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/Decoration").GetComponent<Image>().sprite = cakeData.defaultCake3rdLayerDecorationSprite;
        }
        else
        {
            CakeHolder.Find("ThirdCakeLayer/Decoration").gameObject.SetActive(false);
        }

        // The ring index is applied to all three tiers, and each ring object is activated before
        // its sprite is set.
        if (PlayerPrefs.HasKey("CakeRings"))
        {
            CakeHolder.Find("FirstCakeLayer/Ring").gameObject.SetActive(true);
            CakeHolder.Find("SecondCakeLayer/Ring").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/Ring").gameObject.SetActive(true);
            CakeHolder.Find("FirstCakeLayer/Ring").GetComponent<Image>().sprite = cakeData.cakeRings[PlayerPrefs.GetInt("CakeRings")].sprite;
            CakeHolder.Find("SecondCakeLayer/Ring").GetComponent<Image>().sprite = cakeData.cakeRings[PlayerPrefs.GetInt("CakeRings")].sprite;
            CakeHolder.Find("ThirdCakeLayer/Ring").GetComponent<Image>().sprite = cakeData.cakeRings[PlayerPrefs.GetInt("CakeRings")].sprite;
        }
        else if (cakeData.defaultCakeRingSprite != null)
        {
            CakeHolder.Find("FirstCakeLayer/Ring").gameObject.SetActive(true);
            CakeHolder.Find("SecondCakeLayer/Ring").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/Ring").gameObject.SetActive(true);
            CakeHolder.Find("FirstCakeLayer/Ring").GetComponent<Image>().sprite = cakeData.defaultCakeRingSprite;
            CakeHolder.Find("SecondCakeLayer/Ring").GetComponent<Image>().sprite = cakeData.defaultCakeRingSprite;
            CakeHolder.Find("ThirdCakeLayer/Ring").GetComponent<Image>().sprite = cakeData.defaultCakeRingSprite;
        }
        else
        {
            CakeHolder.Find("FirstCakeLayer/Ring").gameObject.SetActive(false);
            CakeHolder.Find("SecondCakeLayer/Ring").gameObject.SetActive(false);
            CakeHolder.Find("ThirdCakeLayer/Ring").gameObject.SetActive(false);
        }

        // The ribbon exists only on the second tier.
        if (PlayerPrefs.HasKey("CakeRibbon"))
        {
            CakeHolder.Find("SecondCakeLayer/Ribbon").gameObject.SetActive(true);
            CakeHolder.Find("SecondCakeLayer/Ribbon").GetComponent<Image>().sprite = cakeData.cakeRibbons[PlayerPrefs.GetInt("CakeRibbon")].sprite;
        }
        else if (cakeData.defaultCakeRibbonSprite != null)
        {
            CakeHolder.Find("SecondCakeLayer/Ribbon").gameObject.SetActive(true);
            CakeHolder.Find("SecondCakeLayer/Ribbon").GetComponent<Image>().sprite = cakeData.defaultCakeRibbonSprite;
        }
        else
        {
            CakeHolder.Find("SecondCakeLayer/Ribbon").gameObject.SetActive(false);
        }

        // The flowers belong to the top tier, as do the figures below.
        if (PlayerPrefs.HasKey("CakeFlowers"))
        {
            CakeHolder.Find("ThirdCakeLayer/Flowers").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/Flowers").GetComponent<Image>().sprite = cakeData.cakeFlowers[PlayerPrefs.GetInt("CakeFlowers")].sprite;
        }
        else if (cakeData.defaultCakeFlowersSprite != null)
        {
            CakeHolder.Find("ThirdCakeLayer/Flowers").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/Flowers").GetComponent<Image>().sprite = cakeData.defaultCakeFlowersSprite;
        }
        else
        {
            CakeHolder.Find("ThirdCakeLayer/Flowers").gameObject.SetActive(false);
        }

        // The figures are the last part loaded. Like the others, they are hidden only when there
        // is neither a saved key nor a default sprite.
        if (PlayerPrefs.HasKey("CakeFigures"))
        {
            CakeHolder.Find("ThirdCakeLayer/FiguresOnTop").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/FiguresOnTop").GetComponent<Image>().sprite = cakeData.cakeFigures[PlayerPrefs.GetInt("CakeFigures")].sprite;
        }
        else if (cakeData.defaultFiguresSprite != null)
        {
            CakeHolder.Find("ThirdCakeLayer/FiguresOnTop").gameObject.SetActive(true);
            CakeHolder.Find("ThirdCakeLayer/FiguresOnTop").GetComponent<Image>().sprite = cakeData.defaultFiguresSprite;
        }
        else
        {
            CakeHolder.Find("ThirdCakeLayer/FiguresOnTop").gameObject.SetActive(false);
        }
    }

    // Load the saved bride clothes in player prefs
    public void LoadBrideClothes()
    {
        // All bride slots below resolve against this holder. The defaults come from
        // brideData.characters at selectedGirlIndex, so that index must be valid for the
        // characters list.
        Transform BrideMainHolder = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp");

        // When there is a saved key or a default, only the sprite is set, not the active state. A
        // slot therefore stays visible only if the scene had it active.
        if (PlayerPrefs.HasKey("BrideDress"))
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Dress").GetComponent<Image>().sprite = brideData.dresses[PlayerPrefs.GetInt("BrideDress")].sprite;
        }
        else if (brideData.characters[brideData.selectedGirlIndex].defaultDress != null)
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Dress").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultDress;
        }
        else
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Dress").gameObject.SetActive(false);
        }

        // The hair has no hide branch. A null front or back sprite in the chosen or default hair
        // just leaves that layer's scene sprite in place.
        if (PlayerPrefs.HasKey("BrideHair"))
        {
            Hair hair = brideData.hairs[PlayerPrefs.GetInt("BrideHair")];

            if (hair.frontHair != null)
            {
                BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/HairFront").GetComponent<Image>().sprite = hair.frontHair;
            }

            if (hair.backHair != null)
            {
                // The back hair sits directly under AnimationHolder instead of under the head, so
                // it can be drawn behind the body.
                BrideMainHolder.Find("AnimationHolder/BackHair1").GetComponent<Image>().sprite = hair.backHair;
            }
        }
        else
        {
            // This is the same null-per-layer rule as above, applied to the character's default
            // hair. It reads defaultHair's fields, so defaultHair itself must not be null.
            if (brideData.characters[brideData.selectedGirlIndex].defaultHair.frontHair != null)
            {
                BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/HairFront").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultHair.frontHair;
            }

            if (brideData.characters[brideData.selectedGirlIndex].defaultHair.backHair != null)
            {
                BrideMainHolder.Find("AnimationHolder/BackHair1").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultHair.backHair;
            }
        }

        // The veil sits directly under AnimationHolder, as the back hair does. It is hidden only
        // when both the saved key and the default are missing.
        if (PlayerPrefs.HasKey("BrideVeil"))
        {
            BrideMainHolder.Find("AnimationHolder/Veil").GetComponent<Image>().sprite = brideData.veils[PlayerPrefs.GetInt("BrideVeil")].sprite;
        }
        else if (brideData.characters[brideData.selectedGirlIndex].defaultVeil != null)
        {
            BrideMainHolder.Find("AnimationHolder/Veil").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultVeil;
        }
        else
        {
            BrideMainHolder.Find("AnimationHolder/Veil").gameObject.SetActive(false);
        }

        // The bouquet is a child of Body, so it follows the body's transform.
        if (PlayerPrefs.HasKey("BrideBouquet"))
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Bouquet").GetComponent<Image>().sprite = brideData.bouquets[PlayerPrefs.GetInt("BrideBouquet")].sprite;
        }
        else if (brideData.characters[brideData.selectedGirlIndex].defaultBouquet != null)
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Bouquet").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultBouquet;
        }
        else
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Bouquet").gameObject.SetActive(false);
        }

        // The bracelet follows the same three steps on the Body child.
        if (PlayerPrefs.HasKey("BrideBracelet"))
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Bracelet").GetComponent<Image>().sprite = brideData.bracelets[PlayerPrefs.GetInt("BrideBracelet")].sprite;
        }
        else if (brideData.characters[brideData.selectedGirlIndex].defaultBracelet != null)
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Bracelet").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultBracelet;
        }
        else
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Bracelet").gameObject.SetActive(false);
        }

        // Both earring objects get the same sprite from a single saved index. Without an index or
        // a default, both sides are hidden together.
        if (PlayerPrefs.HasKey("BrideEarrings"))
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/EarringLeft").GetComponent<Image>().sprite = brideData.earrings[PlayerPrefs.GetInt("BrideEarrings")].sprite;
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/EarringRight").GetComponent<Image>().sprite = brideData.earrings[PlayerPrefs.GetInt("BrideEarrings")].sprite;
        }
        else if (brideData.characters[brideData.selectedGirlIndex].defaultEarrings != null)
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/EarringLeft").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultEarrings;
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/EarringRight").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultEarrings;
        }
        else
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/EarringLeft").gameObject.SetActive(false);
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/EarringRight").gameObject.SetActive(false);
        }

        if (PlayerPrefs.HasKey("BrideTiara"))
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/Tiara").GetComponent<Image>().sprite = brideData.tiaras[PlayerPrefs.GetInt("BrideTiara")].sprite;
        }
        else if (brideData.characters[brideData.selectedGirlIndex].defaultTiara != null)
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/Tiara").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultTiara;
        }
        else
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Neck/Head/Tiara").gameObject.SetActive(false);
        }

        // Shoes are paired entries, with separate left and right sprites.
        if (PlayerPrefs.HasKey("BrideShoes"))
        {
            Shoes shoes = brideData.shoes[PlayerPrefs.GetInt("BrideShoes")];
            BrideMainHolder.Find("AnimationHolder/Legs/ShoesHolder/ShoeLeft").GetComponent<Image>().sprite = shoes.leftShoe;
            BrideMainHolder.Find("AnimationHolder/Legs/ShoesHolder/ShoeRight").GetComponent<Image>().sprite = shoes.rightShoe;
        }
        else if (brideData.characters[brideData.selectedGirlIndex].defaultShoes != null)
        {
            BrideMainHolder.Find("AnimationHolder/Legs/ShoesHolder/ShoeLeft").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultShoes.leftShoe;
            BrideMainHolder.Find("AnimationHolder/Legs/ShoesHolder/ShoeRight").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultShoes.rightShoe;
        }
        else
        {
            // Without shoes, the whole ShoesHolder is disabled rather than each shoe.
            BrideMainHolder.Find("AnimationHolder/Legs/ShoesHolder").gameObject.SetActive(false);
        }

        // The necklace keeps the usual three steps, written as a nested if inside else.
        if (PlayerPrefs.HasKey("BrideNecklace"))
        {
            BrideMainHolder.Find("AnimationHolder/Legs/Body/Necklace").GetComponent<Image>().sprite = brideData.necklaces[PlayerPrefs.GetInt("BrideNecklace")].sprite;
        }
        else
        {
            if (brideData.characters[brideData.selectedGirlIndex].defaultNecklace != null)
            {
                BrideMainHolder.Find("AnimationHolder/Legs/Body/Necklace").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].defaultNecklace;
            }
            else
            {
                BrideMainHolder.Find("AnimationHolder/Legs/Body/Necklace").gameObject.SetActive(false);
            }
        }
    }

    // Load saved groom clothes from player prefs
    public void LoadGroomClothes()
    {
        // The groom slots repeat the bride pattern against the Groom holder, indexing
        // groomData.characters by selectedGroomIndex.
        Transform GroomMain = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/Groom");
        if (PlayerPrefs.HasKey("GroomPants"))
        {
            GroomMain.Find("Pants").GetComponent<Image>().sprite = groomData.pants[PlayerPrefs.GetInt("GroomPants")].sprite;
        }
        else if (groomData.characters[groomData.selectedGroomIndex].defaultPants != null)
        {
            GroomMain.Find("Pants").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].defaultPants;
        }
        else
        {
            GroomMain.Find("Pants").gameObject.SetActive(false);
        }

        if (PlayerPrefs.HasKey("GroomShirt"))
        {
            GroomMain.Find("Shirt").GetComponent<Image>().sprite = groomData.shirts[PlayerPrefs.GetInt("GroomShirt")].sprite;
        }
        else if (groomData.characters[groomData.selectedGroomIndex].defaultShirt != null)
        {
            GroomMain.Find("Shirt").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].defaultShirt;
        }
        else
        {
            GroomMain.Find("Shirt").gameObject.SetActive(false);
        }

        if (PlayerPrefs.HasKey("GroomJacket"))
        {
            GroomMain.Find("Jacket").GetComponent<Image>().sprite = groomData.jackets[PlayerPrefs.GetInt("GroomJacket")].sprite;
        }
        else if (groomData.characters[groomData.selectedGroomIndex].defaultJacket != null)
        {
            GroomMain.Find("Jacket").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].defaultJacket;
        }
        else
        {
            GroomMain.Find("Jacket").gameObject.SetActive(false);
        }

        if (PlayerPrefs.HasKey("GroomFlower"))
        {
            GroomMain.Find("Flower").GetComponent<Image>().sprite = groomData.flowers[PlayerPrefs.GetInt("GroomFlower")].sprite;
        }
        else if (groomData.characters[groomData.selectedGroomIndex].defaultFlower != null)
        {
            GroomMain.Find("Flower").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].defaultFlower;
        }
        else
        {
            GroomMain.Find("Flower").gameObject.SetActive(false);
        }

        // Tie and BowTie are handled as a pair, so that at most one stays visible. This block may
        // show the tie, but the bow tie block below runs later and can override it.
        if (PlayerPrefs.HasKey("GroomTie"))
        {
            GroomMain.Find("Tie").gameObject.SetActive(true);
            GroomMain.Find("BowTie").gameObject.SetActive(false);
            GroomMain.Find("Tie").GetComponent<Image>().sprite = groomData.ties[PlayerPrefs.GetInt("GroomTie")].sprite;
        }
        else if (groomData.characters[groomData.selectedGroomIndex].defaultTie != null)
        {
            GroomMain.Find("Tie").gameObject.SetActive(true);
            GroomMain.Find("BowTie").gameObject.SetActive(false);
            GroomMain.Find("Tie").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].defaultTie;
        }
        else
        {
            // This branch leaves BowTie alone, because the next block decides on it.
            GroomMain.Find("Tie").gameObject.SetActive(false);
        }

        // A saved bow tie wins over everything. If both GroomTie and GroomBowTie are saved, this
        // block runs last and hides the tie.
        if (PlayerPrefs.HasKey("GroomBowTie"))
        {
            GroomMain.Find("Tie").gameObject.SetActive(false);
            GroomMain.Find("BowTie").gameObject.SetActive(true);
            GroomMain.Find("BowTie").GetComponent<Image>().sprite = groomData.bowties[PlayerPrefs.GetInt("GroomBowTie")].sprite;
        }
        else if (groomData.characters[groomData.selectedGroomIndex].defaultBowTie != null && !PlayerPrefs.HasKey("GroomTie"))
        {
            GroomMain.Find("Tie").gameObject.SetActive(false);
            GroomMain.Find("BowTie").gameObject.SetActive(true);
            GroomMain.Find("BowTie").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].defaultBowTie;
        }
        else
        {
            // This is reached when only GroomTie is saved, or when there is no bow tie source. It
            // hides BowTie without touching the tie's state.
            GroomMain.Find("BowTie").gameObject.SetActive(false);
        }

        // Groom shoe entries expose a single Shoes sprite, unlike the bride's left/right pair.
        if (PlayerPrefs.HasKey("GroomShoes"))
        {
            GroomMain.Find("Shoes").GetComponent<Image>().sprite = groomData.shoes[PlayerPrefs.GetInt("GroomShoes")].Shoes;
        }
        else
        {
            if (groomData.characters[groomData.selectedGroomIndex].defaultShoes != null)
            {
                GroomMain.Find("Shoes").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].defaultShoes.Shoes;
            }
            else
            {
                GroomMain.Find("Shoes").gameObject.SetActive(false);
            }
        }
    }

    // Load saved groom skin from player prefs 
    public void GroomSkin()
    {
        // Head and hands come only from the selected character, with no PlayerPrefs key and no
        // null check, so the Image sprite is set even when the character's field is null.
        Transform GroomMainHolder = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/Groom");
        GroomMainHolder.Find("Head").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].head;
        GroomMainHolder.Find("LeftHand").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].leftHand;
        GroomMainHolder.Find("RightHand").GetComponent<Image>().sprite = groomData.characters[groomData.selectedGroomIndex].rightHand;
    }

    // Load saved default skin from player prefs 
    public void DefaultSkin()
    {
        // Only the four base body layers are set here. The makeup and clothes methods then
        // overwrite their own children of these same objects.
        GameObject BrideMainHolder = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;
        BrideMainHolder.transform.Find("AnimationHolder/Legs").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].legs;
        BrideMainHolder.transform.Find("AnimationHolder/Legs/Body").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].torso;
        BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].neck;
        BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head").GetComponent<Image>().sprite = brideData.characters[brideData.selectedGirlIndex].face;
    }

    // Load saved default lipstick from app
    public void DefaultLipstick()
    {
        // The lipstick file is a full texture saved to disk, so it goes to a RawImage, which takes
        // a Texture rather than a Sprite.
        GameObject BrideMainHolder = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;

        if (File.Exists(Application.persistentDataPath + "/LipStick.png"))
        {
            // The 128×128 size is only a starting value, because LoadImage resizes the texture to
            // match the PNG it decodes.
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/LipStick.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/MouthHolder/MouthClosedHappyLipStick").GetComponent<RawImage>().texture = texture;
        }
        else
        {
            // Without a saved file, the character's mouth texture is shown instead.
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/MouthHolder/MouthClosedHappyLipStick").GetComponent<RawImage>().texture = brideData.characters[brideData.selectedGirlIndex].mouth;
        }
    }

    // Load saved default eyebrow from app
    public void DefaultEyeBrows()
    {
        GameObject BrideMainHolder = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;

        // Each eyebrow side is checked on its own. A missing file on one side falls back to the
        // character's eyebrow texture, which both sides share.
        if (File.Exists(Application.persistentDataPath + "/EyeBrowLeft.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/EyeBrowLeft.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyeBrowLeft").GetComponent<RawImage>().texture = texture;
        }
        else
        {
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyeBrowLeft").GetComponent<RawImage>().texture = brideData.characters[brideData.selectedGirlIndex].eyebrow;
        }

        if (File.Exists(Application.persistentDataPath + "/EyeBrowRight.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/EyeBrowRight.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyeBrowRight").GetComponent<RawImage>().texture = texture;
        }
        else
        {
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyeBrowRight").GetComponent<RawImage>().texture = brideData.characters[brideData.selectedGirlIndex].eyebrow;
        }
    }

    // Load saved default eye from app 
    public void DefaultEye()
    {
        // Eye makeup has no fallback. Each part that has no file keeps whatever texture the scene
        // already holds.
        GameObject BrideMainHolder = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;

        if (File.Exists(Application.persistentDataPath + "/EyeShadowLeft.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/EyeShadowLeft.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeShadow").GetComponent<RawImage>().texture = texture;
        }

        if (File.Exists(Application.persistentDataPath + "/EyeShadowRight.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/EyeShadowRight.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeShadow").GetComponent<RawImage>().texture = texture;
        }

        // The lash and liner paths are not symmetric: the left side goes through EyeOpenLeft and
        // the right side does not. Each path must match the hierarchy exactly, or Find returns
        // null.
        if (File.Exists(Application.persistentDataPath + "/EyeLashRight.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/EyeLashRight.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeLashesAndLiner/EyeLash").GetComponent<RawImage>().texture = texture;
        }

        if (File.Exists(Application.persistentDataPath + "/EyeLashLeft.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/EyeLashLeft.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash").GetComponent<RawImage>().texture = texture;
        }

        if (File.Exists(Application.persistentDataPath + "/EyeLinerLeft.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/EyeLinerLeft.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/Eyeliner").GetComponent<RawImage>().texture = texture;
        }

        if (File.Exists(Application.persistentDataPath + "/EyeLinerRight.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/EyeLinerRight.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeLashesAndLiner/Eyeliner").GetComponent<RawImage>().texture = texture;
        }

        // The eyeball targets Image, not RawImage, so the decoded texture is wrapped in a Sprite
        // that covers the whole texture with its pivot at the centre.
        if (File.Exists(Application.persistentDataPath + "/EyeBall.png"))
        {
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/EyeBall.png");
            // RGBA32 without mipmaps keeps the PNG's alpha. The 4×4 size is replaced by the image
            // size once LoadImage runs.
            Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            texture.LoadImage(data);
            Sprite sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall").GetComponent<Image>().sprite = sprite;
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight/EyeBall").GetComponent<Image>().sprite = sprite;
            // Image multiplies its sprite by its color. Opaque white (Vector4 converts to Color)
            // shows the saved eyeball colours as they are, whatever tint the scene had set.
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall").GetComponent<Image>().color =  new Vector4(1, 1, 1, 1);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight/EyeBall").GetComponent<Image>().color = new Vector4(1, 1, 1, 1);
        }
    }

    // Load saved Blush from app   
    public void DefaultBlush()
    {
        // Blush and its sparkles are optional layers, each loaded only if its own file exists,
        // with no character fallback.
        GameObject BrideMainHolder = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;

        if (File.Exists(Application.persistentDataPath + "/Blush.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/Blush.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/BlushHolder/Blush").GetComponent<RawImage>().texture = texture;
        }

        if (File.Exists(Application.persistentDataPath + "/BlushSparkles.png"))
        {
            Texture2D texture = new Texture2D(128, 128);
            byte[] data = File.ReadAllBytes(Application.persistentDataPath + "/BlushSparkles.png");
            texture.LoadImage(data);
            BrideMainHolder.transform.Find("AnimationHolder/Legs/Body/Neck/Head/BlushHolder/BlushSparkles").GetComponent<RawImage>().texture = texture;
        }
    }

    /// <summary>
    /// Goes to the GroomChoose scene through the same delayed transition as the other navigation
    /// methods.
    /// </summary>
    public void GroomChoose()
    {
        StartCoroutine(Transition("GroomChoose"));
    }

    /// <summary>
    /// Both SDKManager calls run right away, before the transition coroutine begins its delays.
    /// </summary>
    public void BackToMap()
    {
        SDKManager.Instance.RepeatShowBan(2f, 30,"进入首页展示Banner");
        SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "点击返回选择界面");
        StartCoroutine(Transition("MapScene"));
    }


    /// <summary>
    /// Clears every saved cake, groom clothing and bride clothing key, so the next visit starts
    /// again from defaults. It does not remove the makeup PNG files on disk, nor any selection keys
    /// outside this list.
    /// </summary>
    public void BackToHome()
    {
        SDKManager.Instance.RepeatShowBan(2f, 30,"进入首页展示Banner");
        PlayerPrefs.DeleteKey("CakeBase");
        PlayerPrefs.DeleteKey("CakeLayer");
        PlayerPrefs.DeleteKey("CakeFigures");
        PlayerPrefs.DeleteKey("CakeFlowers");
        PlayerPrefs.DeleteKey("CakeDecoration");
        PlayerPrefs.DeleteKey("CakeRings");
        PlayerPrefs.DeleteKey("CakeToppings");
        PlayerPrefs.DeleteKey("CakeRibbon");
        PlayerPrefs.DeleteKey("GroomTie");
        PlayerPrefs.DeleteKey("GroomBowTie");
        PlayerPrefs.DeleteKey("GroomShoes");
        PlayerPrefs.DeleteKey("GroomPants");
        PlayerPrefs.DeleteKey("GroomShirt");
        PlayerPrefs.DeleteKey("GroomFlower");
        PlayerPrefs.DeleteKey("GroomJacket");
        PlayerPrefs.DeleteKey("BrideDress");
        PlayerPrefs.DeleteKey("BrideNecklace");
        PlayerPrefs.DeleteKey("BrideBracelet");
        PlayerPrefs.DeleteKey("BrideHair");
        PlayerPrefs.DeleteKey("BrideShoes");
        PlayerPrefs.DeleteKey("BrideBouquet");
        PlayerPrefs.DeleteKey("BrideTiara");
        PlayerPrefs.DeleteKey("BrideEarrings");
        PlayerPrefs.DeleteKey("BrideVeil");
        // The deletions are saved before ShowCrossInterstitial is set, and a second Save then
        // stores the new string as well.
        PlayerPrefs.Save();
        PlayerPrefs.SetString("ShowCrossInterstitial", "DAAA");
        PlayerPrefs.Save();
        StartCoroutine(Transition("HomeScene"));
    }

    /// <summary>
    /// Shared by every navigation method. Each call starts a separate coroutine, so pressing twice
    /// before the scene loads leads to two LoadScene calls.
    /// </summary>
    public IEnumerator Transition (string scene)
    {
        // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the transition never
        // reaches LoadScene.
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("Canvas").transform.Find("Transition").gameObject.SetActive(true);
        // The overlay is activated before Play, because an Animator on an inactive object cannot
        // play. The 0.7 s wait then gives the animation time to cover the screen.
        GameObject.Find("Canvas").transform.Find("Transition").GetComponent<Animator>().Play("Transition");
        yield return new WaitForSeconds(0.7f);
        // Only the return to HomeScene calls ShowAd with ShowAdType.VideoAD, just before loading;
        // the other destinations load directly.
        if (scene == "HomeScene")
        {
            SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 1, "返回首页展示全屏");
        }
        SceneManager.LoadScene(scene);
    }

    private void Update()
    {
        // Escape closes the offerwall if it is open, and otherwise goes back to the map.
        if (Input.GetKeyDown("escape"))
        {
            // GameObject.Find returns only active objects. If CanvasPromotion exists but is
            // inactive, Escape goes straight back to the map.
            GameObject CPCanvas = GameObject.Find("CanvasPromotion");
            if (CPCanvas != null)
            {
                // activeSelf reads only the offerwall's own flag, not whether its parents are
                // active.
                if (CPCanvas.transform.Find("CrossPromotionOfferwall").gameObject.activeSelf)
                {
                    CPCanvas.transform.Find("CrossPromotionOfferwall").gameObject.SetActive(false);
                }
                else
                {
                    BackToMap();

                }
            }
            else
            {
                BackToMap();

            }
        }
    }
}
