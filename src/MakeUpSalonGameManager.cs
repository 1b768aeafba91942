/*
 * Builds the make-up salon scene for the selected girl: it loads character data from prefs, puts
 * her body, eye and eyebrow images in place, restores any make-up layers saved as PNG files in
 * persistent storage, and hands each paintable layer's texture to its AdvancedMobilePaint
 * component once the frame ends. Category buttons fill a shared scroll list with swatches whose
 * clicks store the chosen eyebrow, eye-shadow or lipstick texture in static fields, or swap the
 * eye sprite directly. Leaving for the next scene or the map writes every layer back to disk,
 * going home deletes those files, and all three exits run through one timed transition coroutine
 * that then loads the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using AdvancedMobilePaint;


public class MakeUpSalonGameManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake, so other scripts can reach this manager without a scene
    /// search.
    /// </summary>
    public static MakeUpSalonGameManager Instance;

    /// <summary>
    /// These three static textures are the current brush images for eyebrows, lipstick and eye
    /// shadow. Swatch clicks write them, and because they are static they can be read through the
    /// class name and keep their value across scene loads.
    /// </summary>
    public static Texture2D eyebrowsToDraw;
    public static Texture2D lipsticToDraw;
    public static Texture2D eyeShadowToDraw;

    /// <summary>
    /// Holds the character list, the selected girl index and the swatch lists. Its data is loaded
    /// from prefs at the start of Start, before any of it is read.
    /// </summary>
    public MakeUpSalonData data;
    /// <summary>
    /// Every swatch clones this prefab, and the code expects child 0 to carry both an Image, used
    /// for the swatch look, and a Button, used for the click.
    /// </summary>
    public GameObject itemPropertyPrefab;

    /// <summary>
    /// Each painted layer GameObject below needs a RawImage holding a Texture2D, an
    /// AdvancedMobilePaint component and a MeshCollider, because the setup and collider methods
    /// fetch all three from it.
    /// </summary>
    public GameObject blushGO;
    public GameObject blushGlossGO;

    /// <summary>
    /// These two are holders rather than painted layers, and each needs children named "Eyeliner"
    /// and "EyeLash" that carry the paint components.
    /// </summary>
    public GameObject eyeLashAndLinerGOLeft;
    public GameObject eyeLashAndLinerGORight;

    public GameObject eyeShadowGOLeft;
    public GameObject eyeShadowGORight;

    public GameObject lipstickGO;
    public GameObject lipStickGlossGO;

    public GameObject eyeBrowLeftGO;
    public GameObject eyeBrowRightGO;


    /// <summary>
    /// Set to true by any swatch click except eye colour. OpenMakeUpPropertiesScroll reads it to
    /// choose an animation and then clears it.
    /// </summary>
    bool propertySelected;

    /// <summary>
    /// Found in Start. Until then it is null, so the clear and open-category methods can't run
    /// before Start.
    /// </summary>
    Transform itemPropertiesScroll;

    Transform dialogPopUp;
    Button dialogNo;
    Button dialogYes;

    Text dialogText;
    Text dialogTitle;

    /// <summary>
    /// Keeps a single manager. Any later copy destroys its whole GameObject, and Instance keeps
    /// pointing at the first one.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {

            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    // Use this for initialization
    public void Start()
    {
        // Must come first, because the coroutine started next reads data.characters straight away.
        data.LoadDataFromPrefs();
        var canvas = GameObject.Find("Canvas");
        // A Unity coroutine runs synchronously up to its first yield, so the character's mouth,
        // eyebrow and eyelash textures are assigned here, before LoadGirl. Only the paint setup
        // waits until the end of the frame.
        StartCoroutine(InitializeAMPs());

        // Swatches are parented here. The open-category methods also reach the Animator two levels
        // up, at ItemProperties.
        itemPropertiesScroll = canvas.transform.Find("InterfaceHolder/ItemProperties/ItemPropertiesScroll/Content");

        // LoadGirl runs before LoadGirlMakeUp, so saved eyebrow and eyeball images from disk
        // replace the character's defaults that LoadGirl sets.
        LoadGirl();
        LoadGirlMakeUp();
    }

    /// <summary>
    /// Copies the selected character's torso, neck, face, nose, eyebrow and eye images onto the
    /// figure, reading data.characters[data.selectedGirlIndex] for every part. The left and right
    /// eyebrow and eye share the same asset. "Legs" is found by a scene-wide name search, unlike
    /// the Canvas-relative paths used elsewhere.
    /// </summary>
    public void LoadGirl()
    {
        var legs = GameObject.Find("Legs");

        //Body Images
        legs.transform.Find("Body/Body1").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].torso;
        legs.transform.Find("Body/Neck/Neck1").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].neck;
        legs.transform.Find("Body/Neck/Head").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].face;
        legs.transform.Find("Body/Neck/Head/Nose").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].nose;

        //Eyebrow
        legs.transform.Find("Body/Neck/Head/EyeBrowLeft").GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].eyebrow;
        legs.transform.Find("Body/Neck/Head/EyeBrowRight").GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].eyebrow;

        //Eyes
        legs.transform.Find("Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].eye;
        legs.transform.Find("Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight/EyeBall").GetComponent<Image>().sprite = data.characters[data.selectedGirlIndex].eye;
    }

    /// <summary>
    /// Restores each saved make-up layer that has a PNG under persistentDataPath and skips any
    /// layer without one. Each file name must match the one that SaveMakeUpTextures writes and
    /// DeleteMakeUpTextures removes. All three methods use the same 13 names.
    /// </summary>
    public void LoadGirlMakeUp()
    {
        Transform canvas = GameObject.Find("Canvas").transform;
        Texture2D textureToLoad = null;

        //Load Blush Eyeshadow Eyeliner Eyelash Eyebrows Lipstick and LipGloss
        if (System.IO.File.Exists(Application.persistentDataPath + "/Blush.png"))
        {
            // The 128×128 size is only a starting size. Texture2D.LoadImage resizes the texture to
            // the decoded PNG, so a 256×256 file gives a 256×256 texture.
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/Blush.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/BlushHolder/Blush").GetComponent<RawImage>().texture = textureToLoad;
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/BlushSparkles.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/BlushSparkles.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/BlushHolder/BlushSparkles").GetComponent<RawImage>().texture = textureToLoad;
        }

        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeShadowLeft.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeShadowLeft.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeShadow").GetComponent<RawImage>().texture = textureToLoad;
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeLinerLeft.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeLinerLeft.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/Eyeliner").GetComponent<RawImage>().texture = textureToLoad;
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeLashLeft.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeLashLeft.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash").GetComponent<RawImage>().texture = textureToLoad;
        }

        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeShadowRight.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeShadowRight.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeShadow").GetComponent<RawImage>().texture = textureToLoad;
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeLinerRight.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeLinerRight.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner/Eyeliner").GetComponent<RawImage>().texture = textureToLoad;
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeLashRight.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeLashRight.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner/EyeLash").GetComponent<RawImage>().texture = textureToLoad;
        }

        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeBrowRight.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeBrowRight.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyeBrowRight").GetComponent<RawImage>().texture = textureToLoad;
        }

        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeBrowLeft.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeBrowLeft.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyeBrowLeft").GetComponent<RawImage>().texture = textureToLoad;
        }

        if (System.IO.File.Exists(Application.persistentDataPath + "/LipStick.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/LipStick.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/MouthHolder/MouthClosedHappyLipStick").GetComponent<RawImage>().texture = textureToLoad;
        }

        if (System.IO.File.Exists(Application.persistentDataPath + "/LipGloss.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/LipGloss.png"));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/MouthHolder/MouthClosedHappyGloss").GetComponent<RawImage>().texture = textureToLoad;
        }

        //Load EyeBalls
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeBall.png"))
        {
            textureToLoad = new Texture2D(128, 128);
            textureToLoad.LoadImage(System.IO.File.ReadAllBytes(Application.persistentDataPath + "/EyeBall.png"));
            // The eyeball is shown through Image components, which take a Sprite, not a texture.
            // The sprite covers the whole loaded texture with a centred pivot, and both eyes share
            // this one sprite.
            Sprite s = Sprite.Create(textureToLoad, new Rect(0f, 0f, textureToLoad.width, textureToLoad.height), new Vector2(0.5f, 0.5f));
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall").GetComponent<Image>().sprite = s;
            canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight/EyeBall").GetComponent<Image>().sprite = s;
        }
    }
    /// <summary>
    /// Gives the paint components their starting textures. It first puts the character's default
    /// mouth, eyebrow and eyelash textures on the layers, then waits one frame. After that, it
    /// passes each layer's RawImage texture to SetDrawingTexture and turns off every paint
    /// collider.
    /// </summary>
    public IEnumerator InitializeAMPs()
    {
        lipstickGO.GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].mouth;
        eyeBrowLeftGO.GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].eyebrow;
        eyeBrowRightGO.GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].eyebrow;
        eyeLashAndLinerGOLeft.transform.Find("EyeLash").GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].eyeLash;
        eyeLashAndLinerGORight.transform.Find("EyeLash").GetComponent<RawImage>().texture = data.characters[data.selectedGirlIndex].eyeLash;

        // Waiting for the end of the frame lets the rest of Start finish first. Each paint
        // component therefore receives whatever texture its RawImage holds at that point, not only
        // the defaults set above.
        yield return new WaitForEndOfFrame();

        // The cast throws an InvalidCastException if a layer's RawImage holds a texture that is
        // not a Texture2D.
        blushGO.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)blushGO.GetComponent<RawImage>().texture);
        blushGlossGO.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)blushGlossGO.GetComponent<RawImage>().texture);

        eyeLashAndLinerGOLeft.transform.Find("Eyeliner").GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)eyeLashAndLinerGOLeft.transform.Find("Eyeliner").GetComponent<RawImage>().texture);
        eyeLashAndLinerGOLeft.transform.Find("EyeLash").GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)eyeLashAndLinerGOLeft.transform.Find("EyeLash").GetComponent<RawImage>().texture);
        eyeLashAndLinerGORight.transform.Find("Eyeliner").GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)eyeLashAndLinerGORight.transform.Find("Eyeliner").GetComponent<RawImage>().texture);
        eyeLashAndLinerGORight.transform.Find("EyeLash").GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)eyeLashAndLinerGORight.transform.Find("EyeLash").GetComponent<RawImage>().texture);

        eyeShadowGOLeft.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)eyeShadowGOLeft.GetComponent<RawImage>().texture);
        eyeShadowGORight.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)eyeShadowGORight.GetComponent<RawImage>().texture);

        lipstickGO.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)lipstickGO.GetComponent<RawImage>().texture);
        lipStickGlossGO.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)lipStickGlossGO.GetComponent<RawImage>().texture);

        eyeBrowLeftGO.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)eyeBrowLeftGO.GetComponent<RawImage>().texture);
        eyeBrowRightGO.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)eyeBrowRightGO.GetComponent<RawImage>().texture);

        // All paint colliders start disabled. The setter methods below turn them on one layer at a
        // time.
        DisableAllAMPsMeshColliders();
    }

    /// <summary>
    /// Each of these setters turns the MeshCollider of a single paint layer on or off.
    /// DisableAllAMPsMeshColliders calls all ten of them with false.
    /// </summary>
    public void SetActiveBlushMeshCollider(bool state)
    {
        blushGO.GetComponent<MeshCollider>().enabled = state;
    }

    public void SetActiveBlushSparklesMeshCollider(bool state)
    {
        blushGlossGO.GetComponent<MeshCollider>().enabled = state;
    }

    public void SetActiveEyeBrowRightMeshCollider(bool state)
    {
        eyeBrowRightGO.GetComponent<MeshCollider>().enabled = state;
    }

    public void SetActiveEyeBrowLeftMeshCollider(bool state)
    {
        eyeBrowLeftGO.GetComponent<MeshCollider>().enabled = state;
    }

    public void SetActiveEyeLinerLeftMeshCollider(bool state)
    {
        eyeLashAndLinerGOLeft.transform.Find("Eyeliner").GetComponent<MeshCollider>().enabled = state;
    }

    public void SetActiveEyeLinerRightMeshCollider(bool state)
    {
        eyeLashAndLinerGORight.transform.Find("Eyeliner").GetComponent<MeshCollider>().enabled = state;
    }

    public void SetActiveEyeLashLeftMeshCollider(bool state)
    {
        eyeLashAndLinerGOLeft.transform.Find("EyeLash").GetComponent<MeshCollider>().enabled = state;
    }

    public void SetActiveEyeLashRightMeshCollider(bool state)
    {
        eyeLashAndLinerGORight.transform.Find("EyeLash").GetComponent<MeshCollider>().enabled = state;
    }

    public void SetActiveLipstickMeshCollider(bool state)
    {
        lipstickGO.GetComponent<MeshCollider>().enabled = state;
    }

    public void SetActiveLiptickGlossMeshCollider(bool state)
    {
        lipStickGlossGO.GetComponent<MeshCollider>().enabled = state;
    }

    public void DisableAllAMPsMeshColliders()
    {
        SetActiveBlushMeshCollider(false);
        SetActiveBlushSparklesMeshCollider(false);
        SetActiveEyeBrowLeftMeshCollider(false);
        SetActiveEyeBrowRightMeshCollider(false);
        SetActiveEyeLashLeftMeshCollider(false);
        SetActiveEyeLashRightMeshCollider(false);
        SetActiveEyeLinerLeftMeshCollider(false);
        SetActiveEyeLinerRightMeshCollider(false);
        SetActiveLipstickMeshCollider(false);
        SetActiveLiptickGlossMeshCollider(false);
    }

    /// <summary>
    /// Empties the swatch list before a category fills it again. Destroy takes effect after the
    /// current frame's update, so removing children inside this loop doesn't change the set being
    /// iterated. The old swatches stay in the hierarchy for the rest of the frame.
    /// </summary>
    public void ClearItemPropertiesScroll()
    {
        foreach (Transform child in itemPropertiesScroll)
        {
            Destroy(child.gameObject);
        }
    }

    #region Eye Colors

    /// <summary>
    /// Shows one swatch per eye sprite. Clicking a swatch changes both eyes at once through
    /// ChangeEyeColor and does not set propertySelected.
    /// </summary>
    public void OpenEyeColorCategory()
    {
        ClearItemPropertiesScroll();

        foreach (Sprite s in data.eyes)
        {
            GameObject go = Instantiate(itemPropertyPrefab);
            go.transform.SetParent(itemPropertiesScroll, false);
            go.transform.GetChild(0).GetComponent<Image>().sprite = s;
            // Each C# foreach iteration has its own loop variable, so every lambda captures its
            // own sprite rather than the last one in the list.
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => ChangeEyeColor(s));
        }
        // Plays the open animation on the ItemProperties object. Scrolling the content back to
        // anchored position (0, 0) puts a newly opened list at its start.
        itemPropertiesScroll.transform.parent.parent.GetComponent<Animator>().Play("MakeUpItemPropertiesOpen");
        itemPropertiesScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Swaps the sprite on both eyeballs. SaveMakeUpTextures later stores the left one as
    /// EyeBall.png.
    /// </summary>
    public void ChangeEyeColor(Sprite s)
    {
        var canvas = GameObject.Find("Canvas");
        GameObject eyeLeftOpen = canvas.transform.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall").gameObject;
        GameObject eyeRightOpen = canvas.transform.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight/EyeBall").gameObject;

        eyeLeftOpen.GetComponent<Image>().sprite = s;
        eyeRightOpen.GetComponent<Image>().sprite = s;
    }
    #endregion

    #region Eyebrow

    /// <summary>
    /// Lists the first group of eyebrow styles. Each swatch shows the style's colour with alpha
    /// forced to 1, so a partly transparent colour still gives a solid swatch, while the click
    /// stores the unmodified eyebrow texture as the brush.
    /// </summary>
    public void OpenEyebrowType1Category()
    {
        ClearItemPropertiesScroll();

        foreach (Eyebrow eyebrow in data.eyebrowsType1)
        {
            GameObject go = Instantiate(itemPropertyPrefab);
            go.transform.SetParent(itemPropertiesScroll, false);
            Color color = eyebrow.color;
            color.a = 1f;
            go.transform.GetChild(0).GetComponent<Image>().color = color;
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => SetEyebrowTextureForDraw(eyebrow.texture));
            // One click triggers two listeners, which run in the order they were added: store the
            // texture, then set the flag that OpenMakeUpPropertiesScroll checks.
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => propertySelected = true);
        }
        this.itemPropertiesScroll.transform.parent.parent.GetComponent<Animator>().Play("MakeUpItemPropertiesOpen");
        this.itemPropertiesScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }
    /// <summary>
    /// Same as the first eyebrow category, reading data.eyebrowsType2 instead.
    /// </summary>
    public void OpenEyebrowType2Category()
    {
        ClearItemPropertiesScroll();
        foreach (Eyebrow eyebrow in data.eyebrowsType2)
        {
            GameObject go = Instantiate(itemPropertyPrefab);
            go.transform.SetParent(itemPropertiesScroll, false);
            Color color = eyebrow.color;
            color.a = 1f;
            go.transform.GetChild(0).GetComponent<Image>().color = color;
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => SetEyebrowTextureForDraw(eyebrow.texture));
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => propertySelected = true);
        }
        this.itemPropertiesScroll.transform.parent.parent.GetComponent<Animator>().Play("MakeUpItemPropertiesOpen");
        this.itemPropertiesScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

    }
    /// <summary>
    /// Same as the first eyebrow category, reading data.eyebrowsType3 instead.
    /// </summary>
    public void OpenEyebrowType3Category()
    {
        ClearItemPropertiesScroll();

        foreach (Eyebrow eyebrow in data.eyebrowsType3)
        {
            GameObject go = Instantiate(itemPropertyPrefab);
            go.transform.SetParent(itemPropertiesScroll, false);
            Color color = eyebrow.color;
            color.a = 1f;
            go.transform.GetChild(0).GetComponent<Image>().color = color;
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => SetEyebrowTextureForDraw(eyebrow.texture));
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => propertySelected = true);
        }
        this.itemPropertiesScroll.transform.parent.parent.GetComponent<Animator>().Play("MakeUpItemPropertiesOpen");
        this.itemPropertiesScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }
    /// <summary>
    /// Same as the first eyebrow category, reading data.eyebrowsType4 instead.
    /// </summary>
    public void OpenEyebrowType4Category()
    {
        ClearItemPropertiesScroll();
        foreach (Eyebrow eyebrow in data.eyebrowsType4)
        {
            GameObject go = Instantiate(itemPropertyPrefab);
            go.transform.SetParent(itemPropertiesScroll, false);
            Color color = eyebrow.color;
            color.a = 1f;
            go.transform.GetChild(0).GetComponent<Image>().color = color;
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => SetEyebrowTextureForDraw(eyebrow.texture));
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => propertySelected = true);
        }
        this.itemPropertiesScroll.transform.parent.parent.GetComponent<Animator>().Play("MakeUpItemPropertiesOpen");
        this.itemPropertiesScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }
    #endregion

    /// <summary>
    /// Shows one swatch per eye-shadow colour. All colours share the single data.eyeShadowTexture,
    /// which is tinted when the swatch is clicked.
    /// </summary>
    public void OpenEyeShadowsCategory()
    {
        ClearItemPropertiesScroll();

        foreach (Color c in data.eyeShadowColors)
        {
            GameObject go = Instantiate(itemPropertyPrefab);
            go.transform.SetParent(itemPropertiesScroll, false);
            Color color = c;
            color.a = 1f;
            go.transform.GetChild(0).GetComponent<Image>().color = color;

            // This listener must run before the tint listener. It first puts the untinted shared
            // texture back as eyeShadowToDraw, so the tint is always applied to the original.
            // Otherwise each click would tint the previous result and multiply its alpha again.
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => SetEyeShadowTextureForDraw(data.eyeShadowTexture));
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => SetEyeShadowTextureColor(c));
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => propertySelected = true);
        }
        this.itemPropertiesScroll.transform.parent.parent.GetComponent<Animator>().Play("MakeUpItemPropertiesOpen");
        this.itemPropertiesScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Lipstick swatches show each entry's colour sprite and store its texture, unchanged, as the
    /// lipstick brush.
    /// </summary>
    public void OpenLipstickCategory()
    {
        ClearItemPropertiesScroll();

        foreach (Lips l in data.lips)
        {
            GameObject go = Instantiate(itemPropertyPrefab);
            go.transform.SetParent(itemPropertiesScroll, false);
            go.transform.GetChild(0).GetComponent<Image>().sprite = l.colorSprite;
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => SetLipstickTextureForDraw(l.texture));
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => propertySelected = true);
        }
        this.itemPropertiesScroll.transform.parent.parent.GetComponent<Animator>().Play("MakeUpItemPropertiesOpen");
        this.itemPropertiesScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }


    /// <summary>
    /// These three setters only store a reference, with no copy and no change to the texture.
    /// </summary>
    public void SetLipstickTextureForDraw(Texture2D tex)
    {
        lipsticToDraw = tex;
    }

    public void SetEyeShadowTextureForDraw(Texture2D tex)
    {
        eyeShadowToDraw = tex;
    }

    public void SetEyebrowTextureForDraw(Texture2D tex)
    {
        eyebrowsToDraw = tex;
    }

    /// <summary>
    /// Builds a new texture the size of eyeShadowToDraw, in which every pixel takes c's RGB and its
    /// own alpha times c.a. The shape of the shadow is kept while the colour is replaced.
    /// eyeShadowToDraw must be set and readable, because GetPixels fails on a texture that isn't
    /// readable.
    /// </summary>
    public void SetEyeShadowTextureColor(Color c)
    {
        Texture2D texture = new Texture2D(eyeShadowToDraw.width, eyeShadowToDraw.height);

        Color[] pix = eyeShadowToDraw.GetPixels();
        for (int i = 0; i < pix.Length; i++)
        {
            float tempAlpha = pix[i].a;
            // Worked example: a pixel with alpha 0.5 and c = (1, 0, 0, 0.8) becomes (1, 0, 0,
            // 0.4). A fully transparent pixel stays transparent whatever c is.
            pix[i] = new Color(c.r, c.g, c.b, tempAlpha * c.a);
        }

        texture.SetPixels(pix);
        // Apply pushes the new pixels to the GPU. Without it the tinted data would not show when
        // the texture is drawn.
        texture.Apply();

        // Only the static brush reference changes, and data.eyeShadowTexture itself is not
        // touched. A new texture is made on every click.
        eyeShadowToDraw = texture;
    }

    /// <summary>
    /// Encodes each painted layer's current RawImage texture to PNG and overwrites the matching
    /// file in persistentDataPath. The file names must match the ones LoadGirlMakeUp looks for.
    /// Each cast and encode expects a readable Texture2D on the layer.
    /// </summary>
    public void SaveMakeUpTextures()
    {
        Transform canvas = GameObject.Find("Canvas").transform;
        Texture2D textureToSave = null;

        //Save Blush Eyeshadow Eyeliner Eyelash Eyebrows AND LipStick
        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/BlushHolder/Blush").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/Blush.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/BlushHolder/BlushSparkles").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/BlushSparkles.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeShadow").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/EyeShadowLeft.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/Eyeliner").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/EyeLinerLeft.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/EyeLashLeft.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeShadow").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/EyeShadowRight.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner/Eyeliner").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/EyeLinerRight.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner/EyeLash").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/EyeLashRight.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyeBrowRight").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/EyeBrowRight.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyeBrowLeft").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/EyeBrowLeft.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/MouthHolder/MouthClosedHappyLipStick").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/LipStick.png", textureToSave.EncodeToPNG());

        textureToSave = (Texture2D)canvas.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/MouthHolder/MouthClosedHappyGloss").GetComponent<RawImage>().texture;
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/LipGloss.png", textureToSave.EncodeToPNG());

        //Save Eyeballs Right and Left
        textureToSave = PaintUtils.ConvertSpriteToTexture2D(GameObject.Find("Canvas").transform.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall").GetComponent<Image>().sprite);
        System.IO.File.WriteAllBytes(Application.persistentDataPath + "/EyeBall.png", textureToSave.EncodeToPNG());
    }

    /// <summary>
    /// Removes every saved make-up file it finds. The next LoadGirlMakeUp then finds no files and
    /// leaves the character's defaults on every layer. Files that don't exist are skipped.
    /// </summary>
    public void DeleteMakeUpTextures()
    {
        if (System.IO.File.Exists(Application.persistentDataPath + "/Blush.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/Blush.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/BlushSparkles.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/BlushSparkles.png");
        }

        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeShadowLeft.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/EyeShadowLeft.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeLinerLeft.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/EyeLinerLeft.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeLashLeft.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/EyeLashLeft.png");
        }

        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeShadowRight.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/EyeShadowRight.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeLinerRight.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/EyeLinerRight.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeLashRight.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/EyeLashRight.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeBrowRight.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/EyeBrowRight.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeBrowLeft.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/EyeBrowLeft.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/LipStick.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/LipStick.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/LipGloss.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/LipGloss.png");
        }
        if (System.IO.File.Exists(Application.persistentDataPath + "/EyeBall.png"))
        {
            System.IO.File.Delete(Application.persistentDataPath + "/EyeBall.png");
        }
    }

    /// <summary>
    /// Makes the two SDK ad calls, saves the make-up so a later load of this scene can restore it,
    /// then starts the timed move to "BrideDressUp". The save runs straight away, before the
    /// transition delay.
    /// </summary>
    public void LoadNextLevel()
    {
        SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 2, "点击下一步");
        SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "全屏视屏弹出后");
        SaveMakeUpTextures();
        StartCoroutine(Transition("BrideDressUp"));
    }

    /// <summary>
    /// Leaves for the map. Like going to the next level, it saves the current make-up first, so
    /// returning to this scene restores it.
    /// </summary>
    public void ReturnToMap()
    {
        SDKManager.Instance.RepeatShowBan(2, 30, "进入首页展示Banner");
        SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "点击返回选择界面");
        SaveMakeUpTextures();
        StartCoroutine(Transition("MapScene"));
    }

    /// <summary>
    /// Going home discards the make-up by deleting the saved files instead of writing them, unlike
    /// the other two exits.
    /// </summary>
    public void ReturnToHome()
    {
        SDKManager.Instance.RepeatShowBan(2, 30, "进入首页展示Banner");

        // Stores the fixed "DAAA" value under "ShowCrossInterstitial". The immediate
        // PlayerPrefs.Save writes it to disk before the scene changes.
        PlayerPrefs.SetString("ShowCrossInterstitial", "DAAA");
        PlayerPrefs.Save();

        DeleteMakeUpTextures();
        StartCoroutine(Transition("HomeScene"));
    }

    /// <summary>
    /// Waits 0.4 s, turns on the Canvas "Transition" overlay and plays its animation, waits another
    /// 0.7 s, then loads the scene. The scene therefore changes about 1.1 s after the call.
    /// </summary>
    public IEnumerator Transition(string scene)
    {
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("Canvas").transform.Find("Transition").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("Transition").GetComponent<Animator>().Play("Transition");
        yield return new WaitForSeconds(0.7f);
        // Only "HomeScene" makes an extra ad call here. "MapScene" and any other name go straight
        // to loading.
        switch (scene)
        {
            case "MapScene":
                break;
            case "HomeScene":
                SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 1, "返回首页展示全屏");
                break;
            default:
                break;
        }
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Resets the properties panel to idle. It then leaves the panel idle if a swatch was picked
    /// since the last call, clearing the flag, or plays the brief show animation if none was
    /// picked. The flag is cleared on every path that reads it as true, so each pick counts only
    /// once.
    /// </summary>
    public void OpenMakeUpPropertiesScroll()
    {
        GameObject go = GameObject.Find("Canvas").transform.Find("InterfaceHolder/ItemProperties").gameObject;
        go.GetComponent<Animator>().Play("MakeUpItemPropertiesIdle");

        if (propertySelected)
        {
            go.GetComponent<Animator>().Play("MakeUpItemPropertiesIdle");
            propertySelected = false;
        }
        else
            go.GetComponent<Animator>().Play("MakeUpItemPropertiesShowForAMoment");

    }

    /// <summary>
    /// Puts the properties panel back to its idle animation state, with no check of
    /// propertySelected.
    /// </summary>
    public void CloseMakeUpPropertiesScroll()
    {
        GameObject.Find("Canvas").transform.Find("InterfaceHolder/ItemProperties").gameObject.GetComponent<Animator>().Play("MakeUpItemPropertiesIdle");
    }

    /// <summary>
    /// Handles Escape, which is also the Android back key. If a "CanvasPromotion" object exists and
    /// its offerwall child is showing, the press only hides the offerwall. Otherwise, including
    /// when no CanvasPromotion exists, it calls ReturnToMap, which saves the make-up and starts the
    /// transition.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            GameObject go = GameObject.Find("CanvasPromotion");
            if (go != null)
            {
                if (go.transform.Find("CrossPromotionOfferwall").gameObject.activeSelf)
                {
                    go.transform.Find("CrossPromotionOfferwall").gameObject.SetActive(false);
                }
                else
                {
                    this.ReturnToMap();
                }
            }
            else
            {
                this.ReturnToMap();
            }
        }
    }
}
