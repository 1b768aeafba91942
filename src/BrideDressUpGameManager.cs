/*
 * Runs a bride dress-up screen. Start makes a runtime copy of the data asset, finds the girl's
 * body-part images under the Canvas, and calls LoadDefaultGirl. That method applies the selected
 * character's default sprites, face makeup read from PNG files in persistent storage, and clothing
 * indices saved in PlayerPrefs. Each Open...Category method refills one shared scroll list with a
 * button per item in a list of the data copy; an unlocked item is applied by its Change method and
 * its list index is saved, while a locked one fills static AdsManager fields and requests a reward
 * ad. Scene exits wait for the Transition coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BrideDressUpGameManager : MonoBehaviour
{
    /// <summary>
    /// In the inspector this points at the shared asset. After Start it refers to the copy made
    /// with Instantiate, and every lookup in this class reads that copy.
    /// </summary>
    [Header("SO Data")]
    public BrideDressUpData data;

    //Body parts of the girl
    public GameObject frontHairGameObject;
    /// <summary>
    /// Kept apart from the front hair because a hair style may have no back sprite; in that case
    /// this object is hidden rather than shown empty.
    /// </summary>
    public GameObject backHairGameObject;

    /// <summary>
    /// Each slot may be assigned in the inspector; Start searches by path only for the ones left
    /// empty.
    /// </summary>
    public GameObject earringLeft;
    public GameObject earringRight;
    public GameObject bouquet;
    public GameObject bracelet;
    public GameObject tiara;
    public GameObject dress;
    public GameObject veil;
    public GameObject shoeLeft;
    public GameObject shoeRight;
    public GameObject necklace;

    /// <summary>
    /// The categoryItem prefab must have a Button on its root, an Image for the thumbnail as child
    /// 0, and a lock overlay as child 1.
    /// </summary>
    [Header("Prefabs")]
    public GameObject categoryItem;   //Prefab for scroll Instanciation

    /// <summary>
    /// Content of the category scroll view. Child 0 is a permanent reset button, and children from
    /// index 1 on are the item buttons rebuilt each time a category opens.
    /// </summary>
    Transform itemsScroll;
    /// <summary>
    /// The dialog references are found in Start under PopUps/PopUpDialog.
    /// </summary>
    Transform dialogPopUp;
    Button dialogNo, dialogYes;
    Text dialogText, dialogTitle;


    /// <summary>
    /// Found by the name "Canvas" and used as the root for every path lookup in Start; the face
    /// methods and Transition repeat that search themselves rather than reading this field.
    /// </summary>
    GameObject canvas;
    // Start is called before the first frame update
    public void Start()
    {
        //////IMPORTANT!!
        //////Scriptable object loads default assigned values so it has to be duplicate into new instances
        data = Instantiate(data);
        // Called on the copy, after Instantiate, so whatever it loads ends up in the runtime copy
        // rather than the asset.
        data.LoadDataFromPrefs();

        canvas = GameObject.Find("Canvas");
        // Each path must exist in the hierarchy, because a null result from Find makes the
        // .gameObject access throw.
        if (frontHairGameObject == null)
        {
            frontHairGameObject = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Neck/Head/HairFront").gameObject;
        }
        if (backHairGameObject == null)
        {
            backHairGameObject = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/BackHair1").gameObject;
        }

        

        // The earrings sit under Head, so they follow the head's transform; the left and right
        // objects later always get the same sprite.
        if (earringLeft == null)
        {
            earringLeft = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Neck/Head/EarringLeft").gameObject;
        }
        if (earringRight == null)
        {
            earringRight = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Neck/Head/EarringRight").gameObject;
        }

        if (bouquet == null)
        {
            bouquet = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Bouquet").gameObject;
        }
        if (bracelet == null)
        {
            bracelet = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Bracelet").gameObject;
        }
        if (tiara == null)
        {
            tiara = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Neck/Head/Tiara").gameObject;
        }
        if (dress == null)
        {
            dress = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Dress").gameObject;
        }
        if (veil == null)
        {
            veil = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Veil").gameObject;
        }
        if (necklace == null)
        {
            necklace = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Necklace").gameObject;
        }

        // Both shoes live under ShoesHolder beneath Legs and are always switched on and off
        // together.
        if (shoeLeft == null)
        {
            shoeLeft = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/ShoesHolder/ShoeLeft").gameObject;
        }
        if (shoeRight == null)
        {
            shoeRight = canvas.transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/ShoesHolder/ShoeRight").gameObject;
        }

        // The scroll sits under MenuHolder, a different branch from the girl under MainMenu.
        itemsScroll = canvas.transform.Find("MenuHolder/AnimationHolder/DressUpInterface/ButtonsHolder/AnimationHolder/Category Items Scroll/Viewport/Content");
        dialogPopUp = canvas.transform.Find("PopUps/PopUpDialog");
        // The popup's buttons and texts are looked up relative to the popup, so only its inner
        // layout has to match these paths.
        dialogNo = dialogPopUp.transform.Find("AnimationHolder/Body/ButtonsHolder/ButtonNo").GetComponent<Button>();
        dialogYes = dialogPopUp.transform.Find("AnimationHolder/Body/ButtonsHolder/ButtonYes").GetComponent<Button>();
        dialogText = dialogPopUp.transform.Find("AnimationHolder/Body/ContentHolder/TextBG/TextHeader").GetComponent<Text>();
        dialogTitle = dialogPopUp.transform.Find("AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>();

        // Runs last because it needs every slot reference and the data copy set up above.
        LoadDefaultGirl();

    }

    /// <summary>
    /// Empties the category list before another category fills it.
    /// </summary>
    public void ClearItemsScroll()
    {
        // The reset button is kept but its listeners are stripped; otherwise a reset would also
        // run the handlers of every category opened before.
        itemsScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        // Destroy only takes effect at the end of the frame, so childCount does not shrink inside
        // this loop. For example, with one reset button and five items, i runs from 1 to 5 and
        // marks all five for removal.
        for (int i = 1; i < itemsScroll.childCount; i++)
        {
            Destroy(itemsScroll.GetChild(i).gameObject);
        }
        // Scrolls the content back to its start so the new list is not shown at the offset left by
        // the previous one.
        itemsScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Rebuilds the whole look. Face parts come first, then every clothing slot is reset to the
    /// character's default, and only then do saved choices override them. If the order were
    /// reversed, the defaults would overwrite the saved items.
    /// </summary>
    public void LoadDefaultGirl()
    {
        PlayerPrefs.Save();

        DefaultLipstick();
        DefaultEyeBrows();
        DefaultSkin();
        DefaultEye();
        DefaultBlush();

        // Passing false keeps the load silent, with no sound and no particles, while the screen is
        // being built.
        DefaultDress(false);
        DefaultHair(false);
        DefaultVeil(false);
        DefaultBouquet(false);
        DefaultBracelet(false);
        DefaultEarrings(false);
        DefaultTiara(false);
        DefaultShoes(false);
        DefaultNecklace(false);

        LoadClothesFromPrefs();
    }

    /// <summary>
    /// Overrides only the slots that have a saved key; the other slots keep what the Default
    /// methods set. The stored int is an index into the matching list of the data copy and must lie
    /// within it. For example, BrideDress = 2 shows data.dresses[2].sprite. The Change methods are
    /// not called here, so no effects play.
    /// </summary>
    public void LoadClothesFromPrefs()
    {
        if (PlayerPrefs.HasKey("BrideDress"))
        {
            dress.SetActive(true);
            dress.GetComponent<Image>().sprite = data.dresses[PlayerPrefs.GetInt("BrideDress")].sprite;
        }

        if (PlayerPrefs.HasKey("BrideNecklace"))
        {
            necklace.SetActive(true);
            necklace.GetComponent<Image>().sprite = data.necklaces[PlayerPrefs.GetInt("BrideNecklace")].sprite;
        }

        // The back hair is hidden when the style has none, and the front hair is always shown.
        if (PlayerPrefs.HasKey("BrideHair"))
        {
            var hair = data.hairs[PlayerPrefs.GetInt("BrideHair")];
            if (hair.backHair == null)
            {
                backHairGameObject.SetActive(false);
            }
            else
            {
                backHairGameObject.SetActive(true);
                backHairGameObject.GetComponent<Image>().sprite = hair.backHair;
            }
            frontHairGameObject.GetComponent<Image>().sprite = hair.frontHair;
            frontHairGameObject.SetActive(true);
        }

        if (PlayerPrefs.HasKey("BrideShoes"))
        {
            shoeLeft.SetActive(true);
            shoeRight.SetActive(true);
            // Both shoes read the same stored index, taking the left and right sprites of one
            // Shoes entry.
            shoeLeft.GetComponent<Image>().sprite = data.shoes[PlayerPrefs.GetInt("BrideShoes")].leftShoe;
            shoeRight.GetComponent<Image>().sprite = data.shoes[PlayerPrefs.GetInt("BrideShoes")].rightShoe;
        }

        if (PlayerPrefs.HasKey("BrideBouquet"))
        {
            bouquet.SetActive(true);
            bouquet.GetComponent<Image>().sprite = data.bouquets[PlayerPrefs.GetInt("BrideBouquet")].sprite;
        }

        if (PlayerPrefs.HasKey("BrideTiara"))
        {
            tiara.SetActive(true);
            tiara.GetComponent<Image>().sprite = data.tiaras[PlayerPrefs.GetInt("BrideTiara")].sprite;
        }

        if (PlayerPrefs.HasKey("BrideEarrings"))
        {
            earringLeft.SetActive(true);
            earringRight.SetActive(true);
            // One earring sprite is used for both ears.
            earringLeft.GetComponent<Image>().sprite = data.earrings[PlayerPrefs.GetInt("BrideEarrings")].sprite;
            earringRight.GetComponent<Image>().sprite = data.earrings[PlayerPrefs.GetInt("BrideEarrings")].sprite;
        }

        if (PlayerPrefs.HasKey("BrideVeil"))
        {
            veil.SetActive(true);
            veil.GetComponent<Image>().sprite = data.veils[PlayerPrefs.GetInt("BrideVeil")].sprite;
        }

        if (PlayerPrefs.HasKey("BrideBracelet"))
        {
            bracelet.SetActive(true);
            bracelet.GetComponent<Image>().sprite = data.bracelets[PlayerPrefs.GetInt("BrideBracelet")].sprite;
        }
    }


    /// <summary>
    /// Sets the four base body layers from the selected character. data.selectedGirlIndex must be a
    /// valid index into data.characters; every Default method depends on the same rule.
    /// </summary>
    public void DefaultSkin()
    {
        var girl = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;

        girl.transform.Find("AnimationHolder/Legs").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].legs;
        girl.transform.Find("AnimationHolder/Legs/Body").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].torso;
        girl.transform.Find("AnimationHolder/Legs/Body/Neck").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].neck;
        girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].face;
    }

    /// <summary>
    /// A lipstick PNG saved in persistent storage replaces the character's default mouth texture.
    /// The target is a RawImage, so the Texture is assigned directly without building a Sprite.
    /// </summary>
    public void DefaultLipstick()
    {
        var girl = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;
        if (File.Exists(Application.persistentDataPath + "/LipStick.png"))
        {
            // LoadImage replaces both the size and the pixels with those of the decoded PNG, so
            // the 128x128 starting size does not limit the image.
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/LipStick.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/MouthHolder/MouthClosedHappyLipStick").GetComponent<RawImage>().texture = textureSave;
        }
        else
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/MouthHolder/MouthClosedHappyLipStick").GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].mouth;
    }

    /// <summary>
    /// Each eyebrow is checked on its own. A side without a saved file falls back to the
    /// character's eyebrow texture, which is the same texture for both sides.
    /// </summary>
    public void DefaultEyeBrows()
    {
        var girl = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;
        if (File.Exists(Application.persistentDataPath + "/EyeBrowLeft.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/EyeBrowLeft.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyeBrowLeft").GetComponent<RawImage>().texture = textureSave;

        }
        else
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyeBrowLeft").GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].eyebrow;

        if (File.Exists(Application.persistentDataPath + "/EyeBrowRight.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/EyeBrowRight.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyeBrowRight").GetComponent<RawImage>().texture = textureSave;

        }
        else
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyeBrowRight").GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].eyebrow;
    }

    /// <summary>
    /// The eye outlines are always reset to the character's eye sprite. The shadow, lash, liner and
    /// eyeball layers change only when their file exists; with no file they keep whatever they
    /// already show, since these layers have no fallback.
    /// </summary>
    public void DefaultEye()
    {
        var girl = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;

        //Default
        girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].eye;
        girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].eye;


        // The left and right shadow files are separate, so one side can be loaded without the
        // other.
        if (File.Exists(Application.persistentDataPath + "/EyeShadowLeft.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/EyeShadowLeft.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeShadow").GetComponent<RawImage>().texture = textureSave;

        }

        if (File.Exists(Application.persistentDataPath + "/EyeShadowRight.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/EyeShadowRight.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeShadow").GetComponent<RawImage>().texture = textureSave;

        }

        if (File.Exists(Application.persistentDataPath + "/EyeLashRight.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/EyeLashRight.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeLashesAndLiner/EyeLash").GetComponent<RawImage>().texture = textureSave;

        }

        // The left lash and liner are nested under EyeOpenLeft, while the right ones sit directly
        // under EyeHolderRight; the paths follow that hierarchy.
        if (File.Exists(Application.persistentDataPath + "/EyeLashLeft.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/EyeLashLeft.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash").GetComponent<RawImage>().texture = textureSave;

        }

        if (File.Exists(Application.persistentDataPath + "/EyeLinerLeft.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/EyeLinerLeft.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/Eyeliner").GetComponent<RawImage>().texture = textureSave;

        }

        if (File.Exists(Application.persistentDataPath + "/EyeLinerRight.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/EyeLinerRight.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeLashesAndLiner/Eyeliner").GetComponent<RawImage>().texture = textureSave;

        }

        // The eyeball target is an Image, which needs a Sprite rather than a Texture. The 4x4
        // ARGB32 texture without mipmaps is resized by LoadImage, and Sprite.Create then covers
        // the full decoded size with a centre pivot. One sprite is shared by both eyes.
        if (File.Exists(Application.persistentDataPath + "/EyeBall.png"))
        {
            var bytes = System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeBall.png");
            var texture = new Texture2D(4, 4, TextureFormat.ARGB32, false);
            texture.LoadImage(bytes);
            var sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall").GetComponent<Image>().sprite = sprite;
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight/EyeBall").GetComponent<Image>().sprite = sprite;

            // Opaque white draws the loaded sprite untinted and fully visible.
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall").GetComponent<Image>().color = new Color(1, 1, 1, 1);
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight/EyeBall").GetComponent<Image>().color = new Color(1, 1, 1, 1);

        }
    }

    /// <summary>
    /// Both blush layers change only when their file exists; with no file they keep their current
    /// texture.
    /// </summary>
    public void DefaultBlush()
    {
        var girl = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/PrincessFinalDressUp").gameObject;

        if (File.Exists(Application.persistentDataPath + "/Blush.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/Blush.png"));

            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/BlushHolder/Blush").GetComponent<RawImage>().texture = textureSave;
        }

        if (File.Exists(Application.persistentDataPath + "/BlushSparkles.png"))
        {
            var textureSave = new Texture2D(128, 128);
            textureSave.LoadImage(File.ReadAllBytes(Application.persistentDataPath + "/BlushSparkles.png"));
            girl.transform.Find("AnimationHolder/Legs/Body/Neck/Head/BlushHolder/BlushSparkles").GetComponent<RawImage>().texture = textureSave;
        }
    }

    /// <summary>
    /// The target needs an Animator with a "change" trigger and a child named Particle holding a
    /// ParticleSystem.
    /// </summary>
    public void PlayParticles(GameObject gObject)
    {
        gObject.GetComponent<Animator>().SetTrigger("change");
        gObject.transform.Find("Particle").gameObject.SetActive(true);
        // Stopping with StopEmittingAndClear on the system and its children (true) removes
        // particles that are still alive, so the following Play starts a fresh burst even on rapid
        // repeated taps.
        gObject.transform.Find("Particle").GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        gObject.transform.Find("Particle").GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Rebuilds the scroll with the dresses. The other Open...Category methods follow the same
    /// steps for their own list and PlayerPrefs key.
    /// </summary>
    public void OpenDressCategory()
    {
        ClearItemsScroll();

        // The reset button restores the character's default with effects and deletes the saved
        // key, so the next LoadClothesFromPrefs keeps the default.
        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            DefaultDress(true);

            PlayerPrefs.DeleteKey("BrideDress");
            PlayerPrefs.Save();

        });

        // Each foreach iteration captures its own item, so every button's lambda acts on the entry
        // it was built for.
        foreach (var item in data.dresses)
        {
            GameObject temp = Instantiate(categoryItem);
            temp.transform.SetParent(itemsScroll, false);

            temp.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
            temp.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            // The lock overlay is only ever switched on here; an unlocked item keeps the prefab's
            // own state for child 1.
            if (!item.unlocked)
            {
                temp.transform.GetChild(1).gameObject.SetActive(true);
            }

            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                // item.unlocked is read at click time, not when the list is built. An item
                // unlocked while the list is open applies on its next click, but its overlay stays
                // until the list is rebuilt.
                if (item.unlocked)
                {
                    ChangeDress(item.sprite, true);

                    // IndexOf returns the first matching position, and that int is what
                    // LoadClothesFromPrefs reads back.
                    PlayerPrefs.SetInt("BrideDress", data.dresses.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    // The static AdsManager fields are set before the reward ad is requested,
                    // naming the list, the position and "BrideDressUp" as the origin.
                    AdsManager.itemsList = data.dresses;
                    AdsManager.indexOfItemToUnlock = data.dresses.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "BrideDressUp";
					SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁dresses");
					// Invoke finds UnLock by name, so the string must match the method name
					// exactly; it runs 0.5 s later.
					Invoke("UnLock", 0.5f);

                }
            });

        }

        // The Animator on the content's grandparent gets "Open" after the list is filled.
        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");

    }
    /// <summary>
    /// Runs through Invoke after a locked item is clicked, by which time the AdsManager fields
    /// above have been set.
    /// </summary>
    private void UnLock()
	{
        AdsManager.Instance.VideoRewarded();
	}

    /// <summary>
    /// Same flow as dresses, with three differences: the thumbnail is the left shoe, ChangeShoes
    /// receives the whole Shoes entry, and AdsManager.isBrideShoes is set as well.
    /// </summary>
    public void OpenShoesCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            DefaultShoes(true);

            PlayerPrefs.DeleteKey("BrideShoes");
            PlayerPrefs.Save();
        });

        foreach (var item in data.shoes)
        {
            GameObject temp = Instantiate(categoryItem);
            temp.transform.SetParent(itemsScroll, false);

            temp.transform.GetChild(0).GetComponent<Image>().sprite = item.leftShoe;
            temp.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            if (!item.unlocked)
            {
                temp.transform.GetChild(1).gameObject.SetActive(true);
            }

            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (item.unlocked)
                {
                    ChangeShoes(item, true);

                    PlayerPrefs.SetInt("BrideShoes", data.shoes.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    AdsManager.itemsList = data.shoes;
                    AdsManager.indexOfItemToUnlock = data.shoes.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "BrideDressUp";
                    AdsManager.isBrideShoes = true;					
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁shoes");
					Invoke("UnLock", 0.5f);
				}
            });

        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as dresses, using data.necklaces and the BrideNecklace key.
    /// </summary>
    public void OpenNecklaceCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            DefaultNecklace(true);

            PlayerPrefs.DeleteKey("BrideNecklace");
            PlayerPrefs.Save();
        });

        foreach (var item in data.necklaces)
        {
            GameObject temp = Instantiate(categoryItem);
            temp.transform.SetParent(itemsScroll, false);

            temp.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
            temp.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            if (!item.unlocked)
            {
                temp.transform.GetChild(1).gameObject.SetActive(true);
            }

            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (item.unlocked)
                {
                    ChangeNecklace(item.sprite, true);

                    PlayerPrefs.SetInt("BrideNecklace", data.necklaces.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    AdsManager.itemsList = data.necklaces;
                    AdsManager.indexOfItemToUnlock = data.necklaces.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "BrideDressUp";
					SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁BrideDressUp");
					Invoke("UnLock", 0.5f);
				}
            });

        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as dresses, using data.earrings and the BrideEarrings key; one sprite is applied
    /// to both ears.
    /// </summary>
    public void OpenEarringsCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            DefaultEarrings(true);

            PlayerPrefs.DeleteKey("BrideEarrings");
            PlayerPrefs.Save();
        });

        foreach (var item in data.earrings)
        {
            GameObject temp = Instantiate(categoryItem);
            temp.transform.SetParent(itemsScroll, false);

            temp.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
            temp.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            if (!item.unlocked)
            {
                temp.transform.GetChild(1).gameObject.SetActive(true);
            }

            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (item.unlocked)
                {
                    ChangeEarrings(item.sprite, true);

                    PlayerPrefs.SetInt("BrideEarrings", data.earrings.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    AdsManager.itemsList = data.earrings;
                    AdsManager.indexOfItemToUnlock = data.earrings.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "BrideDressUp";
					SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁earrings");
					Invoke("UnLock", 0.5f);

				}
            });

        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as dresses, using data.bracelets and the BrideBracelet key.
    /// </summary>
    public void OpenBraceletCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            DefaultBracelet(true);

            PlayerPrefs.DeleteKey("BrideBracelet");
            PlayerPrefs.Save();
        });

        foreach (var item in data.bracelets)
        {
            GameObject temp = Instantiate(categoryItem);
            temp.transform.SetParent(itemsScroll, false);

            temp.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
            temp.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            if (!item.unlocked)
            {
                temp.transform.GetChild(1).gameObject.SetActive(true);
            }

            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (item.unlocked)
                {
                    ChangeBracelet(item.sprite, true);

                    PlayerPrefs.SetInt("BrideBracelet", data.bracelets.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    AdsManager.itemsList = data.bracelets;
                    AdsManager.indexOfItemToUnlock = data.bracelets.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "BrideDressUp";
					SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁bracelets");
					Invoke("UnLock", 0.5f);

				}
            });

        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as dresses, except that the thumbnail is the front hair, ChangeHair receives the
    /// whole Hair entry, and AdsManager.isBridehair is set as well.
    /// </summary>
    public void OpenHairCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            DefaultHair(true);

            PlayerPrefs.DeleteKey("BrideHair");
            PlayerPrefs.Save();
        });

        foreach (var item in data.hairs)
        {
            GameObject temp = Instantiate(categoryItem);
            temp.transform.SetParent(itemsScroll, false);

            temp.transform.GetChild(0).GetComponent<Image>().sprite = item.frontHair;
            temp.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            if (!item.unlocked)
            {
                temp.transform.GetChild(1).gameObject.SetActive(true);
            }

            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (item.unlocked)
                {
                    ChangeHair(item, true);

                    PlayerPrefs.SetInt("BrideHair", data.hairs.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    AdsManager.itemsList = data.hairs;
                    AdsManager.indexOfItemToUnlock = data.hairs.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "BrideDressUp";
                    AdsManager.isBridehair = true;					
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁hairs");
					Invoke("UnLock", 0.5f);

				}
            });

        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as dresses, using data.tiaras and the BrideTiara key.
    /// </summary>
    public void OpenTiarasCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            DefaultTiara(true);

            PlayerPrefs.DeleteKey("BrideTiara");
            PlayerPrefs.Save();
        });

        foreach (var item in data.tiaras)
        {
            GameObject temp = Instantiate(categoryItem);
            temp.transform.SetParent(itemsScroll, false);

            temp.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
            temp.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            if (!item.unlocked)
            {
                temp.transform.GetChild(1).gameObject.SetActive(true);
            }

            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (item.unlocked)
                {
                    ChangeTiara(item.sprite, true);

                    PlayerPrefs.SetInt("BrideTiara", data.tiaras.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    AdsManager.itemsList = data.tiaras;
                    AdsManager.indexOfItemToUnlock = data.tiaras.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "BrideDressUp";
					SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁tiaras");
					Invoke("UnLock", 0.5f);

				}
            });

        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as dresses, using data.bouquets and the BrideBouquet key.
    /// </summary>
    public void OpenBouqetsCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            DefaultBouquet(true);

            PlayerPrefs.DeleteKey("BrideBouquet");
            PlayerPrefs.Save();
        });

        foreach (var item in data.bouquets)
        {
            GameObject temp = Instantiate(categoryItem);
            temp.transform.SetParent(itemsScroll, false);

            temp.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
            temp.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            if (!item.unlocked)
            {
                temp.transform.GetChild(1).gameObject.SetActive(true);
            }

            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (item.unlocked)
                {
                    ChangeBouquet(item.sprite, true);

                    PlayerPrefs.SetInt("BrideBouquet", data.bouquets.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    AdsManager.itemsList = data.bouquets;
                    AdsManager.indexOfItemToUnlock = data.bouquets.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "BrideDressUp";
					SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁bouquets");
					Invoke("UnLock", 0.5f);

				}
            });

        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as dresses, using data.veils and the BrideVeil key.
    /// </summary>
    public void OpenVeilsCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
        {
            DefaultVeil(true);

            PlayerPrefs.DeleteKey("BrideVeil");
            PlayerPrefs.Save();
        });

        foreach (var item in data.veils)
        {
            GameObject temp = Instantiate(categoryItem);
            temp.transform.SetParent(itemsScroll, false);

            temp.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
            temp.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            if (!item.unlocked)
            {
                temp.transform.GetChild(1).gameObject.SetActive(true);
            }

            temp.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (item.unlocked)
                {
                    ChangeVeil(item.sprite, true);

                    PlayerPrefs.SetInt("BrideVeil", data.veils.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    AdsManager.itemsList = data.veils;
                    AdsManager.indexOfItemToUnlock = data.veils.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "BrideDressUp";
					SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁veils");
					Invoke("UnLock", 0.5f);

				}
            });

        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    //Change chosen wedding dress
    public void ChangeDress(Sprite dress, bool effect)
    {
        // effect controls both the sound and the particles. The SoundManager null check lets the
        // change still apply in a scene without one.
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shout");
        }
        // The object is activated before its sprite is set, because the Default methods may have
        // hidden it.
        this.dress.SetActive(true);
        this.dress.GetComponent<Image>().sprite = dress;
        if (effect)
        {
            PlayParticles(this.dress);
        }
    }

    /// <summary>
    /// Uses the character's default dress when one exists and hides the slot otherwise. The other
    /// Default methods work the same way for their slots.
    /// </summary>
    public void DefaultDress(bool effect)
    {
        if (data.characters[data.selectedGirlIndex].defaultDress != null)
        {
            ChangeDress(data.characters[data.selectedGirlIndex].defaultDress, effect);
        }
        else
        {
            dress.SetActive(false);
        }
    }

    //Change chosen veil
    public void ChangeVeil(Sprite veil, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shout");
        }
        this.veil.SetActive(true);
        this.veil.GetComponent<Image>().sprite = veil;
        if (effect)
        {
            PlayParticles(this.veil);
        }
    }

    /// <summary>
    /// With no default veil the slot is hidden; any saved veil is applied later by
    /// LoadClothesFromPrefs.
    /// </summary>
    public void DefaultVeil(bool effect)
    {
        if (data.characters[data.selectedGirlIndex].defaultVeil != null)
        {
            ChangeVeil(data.characters[data.selectedGirlIndex].defaultVeil, effect);
        }
        else
        {
            veil.SetActive(false);
        }
    }

    //Change chosen shoes
    public void ChangeShoes(Shoes shoes, bool effect)
    {
        // The sound plays once, while particles play on both shoes.
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shout");
        }
        shoeLeft.SetActive(true);
        shoeRight.SetActive(true);
        shoeLeft.GetComponent<Image>().sprite = shoes.leftShoe;
        shoeRight.GetComponent<Image>().sprite = shoes.rightShoe;
        if (effect)
        {
            PlayParticles(shoeLeft);
            PlayParticles(shoeRight);
        }
    }

    /// <summary>
    /// Only the left sprite decides: when it is set, the whole default pair is applied, otherwise
    /// both shoes are hidden.
    /// </summary>
    public void DefaultShoes(bool effect)
    {
        if (data.characters[data.selectedGirlIndex].defaultShoes.leftShoe != null)
        {
            ChangeShoes(data.characters[data.selectedGirlIndex].defaultShoes, effect);
        }
        else
        {
            shoeLeft.SetActive(false);
            shoeRight.SetActive(false);
        }
    }

    //Change chosen necklace
    public void ChangeNecklace(Sprite necklace, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shout");
        }
        this.necklace.SetActive(true);
        this.necklace.GetComponent<Image>().sprite = necklace;
        if (effect)
        {
            PlayParticles(this.necklace);
        }
    }

    public void DefaultNecklace(bool effect)
    {
        if (data.characters[data.selectedGirlIndex].defaultNecklace != null)
        {
            ChangeNecklace(data.characters[data.selectedGirlIndex].defaultNecklace, effect);
        }
        else
        {
            necklace.SetActive(false);
        }
    }

    //Change chosen earrings
    public void ChangeEarrings(Sprite earring, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shout");
        }
        earringLeft.SetActive(true);
        earringRight.SetActive(true);
        earringLeft.GetComponent<Image>().sprite = earring;
        earringRight.GetComponent<Image>().sprite = earring;
        if (effect)
        {
            PlayParticles(earringLeft);
            PlayParticles(earringRight);
        }
    }

    /// <summary>
    /// With no default earrings both ears are hidden together.
    /// </summary>
    public void DefaultEarrings(bool effect)
    {
        if (data.characters[data.selectedGirlIndex].defaultEarrings != null)
        {
            ChangeEarrings(data.characters[data.selectedGirlIndex].defaultEarrings, effect);
            
        }
        else
        {
            earringLeft.SetActive(false);
            earringRight.SetActive(false);
        }
    }

    //Change chosen bracelet
    public void ChangeBracelet(Sprite bracelet, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shout");
        }
        this.bracelet.SetActive(true);
        this.bracelet.GetComponent<Image>().sprite = bracelet;
        if (effect)
        {
            PlayParticles(this.bracelet);
        }
    }

    public void DefaultBracelet(bool effect)
    {
        if (data.characters[data.selectedGirlIndex].defaultBracelet != null)
        {
            ChangeBracelet(data.characters[data.selectedGirlIndex].defaultBracelet, effect);
            
        }
        else
        {
            bracelet.SetActive(false);
        }
    }

    //Change chosen hair
    public void ChangeHair(Hair hair, bool effect)
    {
        // Here effect only controls the sound; this method plays no particles.
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shout");
        }
        frontHairGameObject.SetActive(true);
        backHairGameObject.SetActive(true);
        frontHairGameObject.GetComponent<Image>().sprite = hair.frontHair;
        // The back sprite is assigned even when null and then hidden, because a UI Image with no
        // sprite would draw as a plain rectangle.
        backHairGameObject.GetComponent<Image>().sprite = hair.backHair;
        if (hair.backHair == null)
        {
            backHairGameObject.SetActive(false);
        }
    }

    /// <summary>
    /// With no default hair, both the front and back hair are hidden.
    /// </summary>
    public void DefaultHair(bool effect)
    {
        if (data.characters[data.selectedGirlIndex].defaultHair != null)
        {
            ChangeHair(data.characters[data.selectedGirlIndex].defaultHair, effect);
            
        }
        else
        {
            frontHairGameObject.SetActive(false);
            backHairGameObject.SetActive(false);
        }
    }

    //Change chosen tiara
    public void ChangeTiara(Sprite tiara, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shout");
        }
        this.tiara.SetActive(true);
        this.tiara.GetComponent<Image>().sprite = tiara;
        if (effect)
        {
            PlayParticles(this.tiara);
        }
    }

    public void DefaultTiara(bool effect)
    {
        if (data.characters[data.selectedGirlIndex].defaultTiara != null)
        {
            ChangeTiara(data.characters[data.selectedGirlIndex].defaultTiara, effect);
            
        }
        else
        {
            tiara.SetActive(false);
        }
    }

    //Change chosen bouquet
    public void ChangeBouquet(Sprite bouquet, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shout");
        }

        this.bouquet.SetActive(true);
        this.bouquet.GetComponent<Image>().sprite = bouquet;
        if (effect)
        {
            PlayParticles(this.bouquet);
        }
    }

    public void DefaultBouquet(bool effect)
    {
        if (data.characters[data.selectedGirlIndex].defaultBouquet != null)
        {
            ChangeBouquet(data.characters[data.selectedGirlIndex].defaultBouquet, effect);
            
        }
        else
        {
            bouquet.SetActive(false);
        }
    }

    //Restart game - back to main menu
    public void BackToHome()
    {
        // The repeating banner call receives the numbers 2 and 30 and a label string.
        SDKManager.Instance.RepeatShowBan(2, 30, "进入首页展示Banner");

        // Deletes all nine clothing keys, so the next visit to this screen starts from the
        // character's defaults.
        PlayerPrefs.DeleteKey("BrideDress");
        PlayerPrefs.DeleteKey("BrideNecklace");
        PlayerPrefs.DeleteKey("BrideBracelet");
        PlayerPrefs.DeleteKey("BrideHair");
        PlayerPrefs.DeleteKey("BrideShoes");
        PlayerPrefs.DeleteKey("BrideBouquet");
        PlayerPrefs.DeleteKey("BrideTiara");
        PlayerPrefs.DeleteKey("BrideEarrings");
        PlayerPrefs.DeleteKey("BrideVeil");

        // The string value is written and then flushed by Save together with the key deletions.
        PlayerPrefs.SetString("ShowCrossIntersitital", "DAAA");
        PlayerPrefs.Save();
        StartCoroutine(Transition("HomeScene"));
    }

    //Back to the map scene
    public void BackToMap()
    {
        // Unlike BackToHome, this keeps the saved clothing keys, so coming back restores the
        // chosen items.
        SDKManager.Instance.RepeatShowBan(2, 30, "进入首页展示Banner");
        SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "点击返回选择界面");
        StartCoroutine(Transition("MapScene"));
    }

    //Load next level
    public void LoadNextLevel()
    {
        // The saved clothing keys are kept here too; the next scene is GroomChoose.
        SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 2, "点击下一步");
        SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "全屏视屏弹出后");
        StartCoroutine(Transition("GroomChoose"));

    }

    /// <summary>
    /// Waits 0.4 s, shows and plays the Transition animation, and waits 0.7 s more, so the scene
    /// loads about 1.1 s after the call. The Canvas needs a child named Transition with an Animator
    /// that has a "Transition" state.
    /// </summary>
    public IEnumerator Transition(string scene)
    {
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("Canvas").transform.Find("Transition").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("Transition").GetComponent<Animator>().Play("Transition");
        yield return new WaitForSeconds(0.7f);
        // Only the trip to HomeScene shows a video ad, just before the scene loads.
        if (scene == "HomeScene")
        {
            SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 1, "返回首页展示全屏");
        }
        SceneManager.LoadScene(scene);
    }

    private void Update()
    {
        // Escape, which is also the Android back key, closes the offerwall when it is open and
        // otherwise returns to the map.
        if (Input.GetKeyDown("escape"))
        {
            var canvasPromotion = GameObject.Find("CanvasPromotion");

            if (canvasPromotion!=null)
            {
                // The CrossPromotionOfferwall child must exist whenever CanvasPromotion does, or
                // this Find returns null and the access throws.
                if (canvasPromotion.transform.Find("CrossPromotionOfferwall").gameObject.activeSelf)
                {
                    canvasPromotion.transform.Find("CrossPromotionOfferwall").gameObject.SetActive(false);

                }
                else
                    BackToMap();
                
            }
            else
            {
                // Without a CanvasPromotion object there is no offerwall to close, so escape
                // always goes back to the map.
                BackToMap();
            }
        }


    }
}
