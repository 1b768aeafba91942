/*
 * Runs a dress-up screen where the player changes a groom's clothing pieces and stores the list
 * index of each chosen piece in PlayerPrefs. Start copies the data asset, finds scene objects by
 * hierarchy path, and resets the outfit to the selected groom's defaults. Each Open…Category
 * method rebuilds the item scroll. Its first child resets that category to the default. Every
 * other button either applies an unlocked sprite through the matching Change… method and saves its
 * index, or stages the item on AdsManager and requests a reward ad. The Change… and Default…
 * methods share the slot GameObjects, and tie and bow tie are kept mutually exclusive. The
 * navigation methods show ads and load another scene after a short transition animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GroomDressUpGameManager : MonoBehaviour
{
    /// <summary>
    /// Replaced in Start by a runtime copy, so changes made during play go to the copy and not to
    /// the shared asset.
    /// </summary>
    [Header("SO Data")]
    public GroomDressUpData data;

    /// <summary>
    /// Slot objects on the groom. Any left unassigned in the Inspector are found by path in Start,
    /// so the hierarchy under MainMenu/AnimationHolder/Groom must keep these names.
    /// </summary>
    [Header("GameObject REFERENCES in SCENE")]
    public GameObject pants;
    public GameObject jacket;
    public GameObject shoes;
    public GameObject flower;
    public GameObject shirt;
    public GameObject tie;
    public GameObject bowTie;

    /// <summary>
    /// Each instance is expected to have a Button on its root, the item Image as child 0 and a lock
    /// overlay as child 1; the Open…Category methods index children by that layout.
    /// </summary>
    [Header("Prefabs")]
    public GameObject categoryItem;

    /// <summary>
    /// Content transform of the category scroll view. Child 0 is a persistent reset button; every
    /// later child is a generated item button.
    /// </summary>
    Transform itemsScroll;

    Transform canvas;

    Transform dialogPopUp;
    Button dialogNo;
    Button dialogYes;
    Text dialogTitle;
    Text dialogText;

    void Start()
    {

        // The copy must exist before LoadDataFromPrefs, so that whatever that call changes lands
        // on this instance rather than on the asset.
        data = Instantiate(data);
        data.LoadDataFromPrefs();

        canvas = GameObject.Find("Canvas").transform;

        // If a path does not exist, Find returns null and reading .gameObject throws, so Start
        // stops before the defaults are applied.
        if (pants == null)
        {
            pants = canvas.Find("MainMenu/AnimationHolder/Groom/Pants").gameObject;
        }

        if (jacket == null)
        {
            jacket = canvas.Find("MainMenu/AnimationHolder/Groom/Jacket").gameObject;
        }

        if (shoes == null)
        {
            shoes = canvas.Find("MainMenu/AnimationHolder/Groom/Shoes").gameObject;
        }

        if (flower == null)
        {
            flower = canvas.Find("MainMenu/AnimationHolder/Groom/Flower").gameObject;
        }

        if (shirt == null)
        {
            shirt = canvas.Find("MainMenu/AnimationHolder/Groom/Shirt").gameObject;
        }

        if (tie == null)
        {
            tie = canvas.Find("MainMenu/AnimationHolder/Groom/Tie").gameObject;
        }

        if (bowTie == null)
        {
            bowTie = canvas.Find("MainMenu/AnimationHolder/Groom/BowTie").gameObject;
        }

        // Every category method depends on this path; ClearItemsScroll and the Open methods
        // dereference itemsScroll without a null check.
        itemsScroll = canvas.Find("MainMenu/AnimationHolder/CategoryItemsScroll/Viewport/Content");

        dialogPopUp = canvas.Find("PopUps/PopUpDialog");
        dialogNo = dialogPopUp.transform.Find("AnimationHolder/Body/ButtonsHolder/ButtonNo").GetComponent<Button>();
        dialogYes = dialogPopUp.transform.Find("AnimationHolder/Body/ButtonsHolder/ButtonYes").GetComponent<Button>();
        dialogText = dialogPopUp.transform.Find("AnimationHolder/Body/ContentHolder/TextBG/TextHeader").GetComponent<Text>();
        dialogTitle = dialogPopUp.transform.Find("AnimationHolder/Body/HeaderHolder/TextHeader").GetComponent<Text>();

        // Runs last because it needs data, every slot reference and the copied character list.
        LoadDefaultGroom();
    }

    /// <summary>
    /// Forgets any saved outfit and redresses the currently selected groom. Passing false to every
    /// Default… call applies the sprites silently, with no sound or particles.
    /// </summary>
    public void LoadDefaultGroom()
    {

        // These seven keys are the whole saved outfit. BackToHome clears the same set.
        PlayerPrefs.DeleteKey("GroomTie");
        PlayerPrefs.DeleteKey("GroomBowTie");
        PlayerPrefs.DeleteKey("GroomShoes");
        PlayerPrefs.DeleteKey("GroomPants");
        PlayerPrefs.DeleteKey("GroomShirt");
        PlayerPrefs.DeleteKey("GroomFlower");
        PlayerPrefs.DeleteKey("GroomJacket");

        PlayerPrefs.Save();

        // Head and hands come only from the selected character and have no category buttons, so
        // they are set here and nowhere else in this class.
        ChangeHead();
        ChangeHands();

        DefaultPants(false);
        DefaultShirt(false);
        DefaultShoes(false);
        DefaultTieOrBowTie(false);
        DefaultJacket(false);
        DefaultFlower(false);
    }

    /// <summary>
    /// Looks up the Canvas again instead of using the cached field. An out-of-range
    /// selectedGroomIndex throws here.
    /// </summary>
    public void ChangeHead()
    {
        GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/Groom/Head").GetComponent<Image>().sprite = data.characters[data.selectedGroomIndex].head;
    }

    public void ChangeHands()
    {
        var hands = GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/Groom");
        hands.Find("LeftHand").GetComponent<Image>().sprite = data.characters[data.selectedGroomIndex].leftHand;
        hands.Find("RightHand").GetComponent<Image>().sprite = data.characters[data.selectedGroomIndex].rightHand;
    }

    /// <summary>
    /// Plays the "change" animation trigger and restarts the piece's particle burst.
    /// </summary>
    public void PlayParticles(GameObject gObject)
    {
        gObject.GetComponent<Animator>().SetTrigger("change");
        gObject.transform.Find("Particle").gameObject.SetActive(true);
        // Stopping with StopEmittingAndClear before Play removes particles left from an earlier
        // click, so fast repeated selections restart a clean burst instead of adding to a running
        // one.
        gObject.transform.Find("Particle").GetComponent<ParticleSystem>().Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        gObject.transform.Find("Particle").GetComponent<ParticleSystem>().Play();
    }

    /// <summary>
    /// Always shows the slot and sets the sprite. The effect flag only decides whether sound and
    /// particles accompany the change.
    /// </summary>
    public void ChangePants(Sprite pant, bool effect)
    {

        // Sound is skipped without error when no SoundManager instance exists; the visual change
        // still happens.
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shoutGroom");
        }

        pants.SetActive(true);
        pants.GetComponent<Image>().sprite = pant;

        if (effect)
        {
            PlayParticles(pants);
        }
    }

    /// <summary>
    /// A null default sprite means the character wears nothing in this slot, so the slot is hidden
    /// instead of showing a null sprite.
    /// </summary>
    public void DefaultPants(bool effect)
    {
        if(data.characters[data.selectedGroomIndex].defaultPants != null)
        {
            ChangePants(data.characters[data.selectedGroomIndex].defaultPants, effect);
        }else{
            pants.SetActive(false);
        }
    }

    /// <summary>
    /// The parameter shadows the field, so this.jacket is the scene object and jacket is the new
    /// sprite.
    /// </summary>
    public void ChangeJacket(Sprite jacket, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shoutGroom");
        }

        this.jacket.SetActive(true);
        this.jacket.GetComponent<Image>().sprite = jacket;

        if (effect)
        {
            PlayParticles(this.jacket);
        }
    }

    public void DefaultJacket(bool effect)
    {
        if (data.characters[data.selectedGroomIndex].defaultJacket != null)
        {
            ChangeJacket(data.characters[data.selectedGroomIndex].defaultJacket, effect);
        }
        else
        {
            jacket.SetActive(false);
        }
    }

    /// <summary>
    /// Same pattern as ChangeJacket: this.shirt is the scene object and shirt is the sprite.
    /// </summary>
    public void ChangeShirt(Sprite shirt, bool effect)
    {

        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shoutGroom");
        }

        this.shirt.SetActive(true);
        this.shirt.GetComponent<Image>().sprite = shirt;

        if (effect)
        {
            PlayParticles(this.shirt);
        }
    }

    public void DefaultShirt(bool effect)
    {
        if (data.characters[data.selectedGroomIndex].defaultShirt != null)
        {
            ChangeShirt(data.characters[data.selectedGroomIndex].defaultShirt, effect);
        }
        else
        {
            shirt.SetActive(false);
        }
    }

    public void ChangeFlower(Sprite flowerSprite, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shoutGroom");
        }

        flower.SetActive(true);
        flower.GetComponent<Image>().sprite = flowerSprite;

        if (effect)
        {
            PlayParticles(flower);
        }
    }


    public void DefaultFlower(bool effect)
    {
        if (data.characters[data.selectedGroomIndex].defaultFlower != null)
        {
            ChangeFlower(data.characters[data.selectedGroomIndex].defaultFlower, effect);
        }else{
            flower.SetActive(false);
        }
    }

    /// <summary>
    /// Tie and bow tie share the neck, so showing the tie hides the bow tie.
    /// </summary>
    public void ChangeTie(Sprite tieSprite, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shoutGroom");
        }

        tie.SetActive(true);
        tie.GetComponent<Image>().sprite = tieSprite;
        bowTie.SetActive(false);
        if (effect)
        {
            PlayParticles(tie);
        }
    }

    /// <summary>
    /// The tie takes priority: a character with both defaults gets the tie, the bow tie is used
    /// only when defaultTie is null, and with neither both slots are hidden.
    /// </summary>
    public void DefaultTieOrBowTie(bool effect)
    {
        if(data.characters[data.selectedGroomIndex].defaultTie != null)
        {
            ChangeTie(data.characters[data.selectedGroomIndex].defaultTie, effect);
        }else if(data.characters[data.selectedGroomIndex].defaultBowTie != null)
        {
            ChangeBowTie(data.characters[data.selectedGroomIndex].defaultBowTie, effect);
        }else{
            tie.SetActive(false);
            bowTie.SetActive(false);
        }
    }

    /// <summary>
    /// Mirror of ChangeTie: the tie is hidden first so only the bow tie shows.
    /// </summary>
    public void ChangeBowTie(Sprite bowTieSprite, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shoutGroom");
        }

        tie.SetActive(false);
        bowTie.SetActive(true);
        bowTie.GetComponent<Image>().sprite = bowTieSprite;
        if (effect)
        {
            PlayParticles(bowTie);
        }
    }

    /// <summary>
    /// Takes the whole GroomShoes entry instead of a bare sprite and reads the image from its Shoes
    /// field.
    /// </summary>
    public void ChangeShoes(GroomShoes newShoes, bool effect)
    {
        if (effect && SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("shoutGroom");
        }

        shoes.SetActive(true);
        shoes.GetComponent<Image>().sprite = newShoes.Shoes;
        if (effect)
        {
            PlayParticles(shoes);
        }
    }

    public void DefaultShoes(bool effect)
    {
        // The check is on the entry's Shoes sprite, so a default entry without an image hides the
        // slot.
        if(data.characters[data.selectedGroomIndex].defaultShoes.Shoes != null)
        {
            ChangeShoes(data.characters[data.selectedGroomIndex].defaultShoes, effect);
        }else{
            shoes.SetActive(false);
        }
    }

    /// <summary>
    /// Prepares the scroll for a new category: removes generated buttons, detaches the reset
    /// handler, and scrolls back to the top.
    /// </summary>
    public void ClearItemsScroll()
    {
        // Starting at 1 keeps the reset button. Destroy takes effect at the end of the frame, so
        // childCount does not shrink during the loop and every generated child is reached.
        for (var i = 1; i < itemsScroll.childCount; i++)
        {
            Destroy(itemsScroll.GetChild(i).gameObject);
        }

        // Without this, each category opened would add another reset handler to the same button,
        // and one click would reset every category visited so far.
        itemsScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();

        itemsScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    /// <summary>
    /// Builds one button per flower. Each Open…Category method follows this flow; only the data
    /// list, the Change method and the PlayerPrefs key differ.
    /// </summary>
    public void OpenFlowersCategory()
    {
        ClearItemsScroll();

        // Resetting applies the default with effects and deletes the saved key, so a later reload
        // falls back to the character default.
        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
            DefaultFlower(true);
            PlayerPrefs.DeleteKey("GroomFlower");
            PlayerPrefs.Save();
        });

        // Since C# 5 each foreach iteration has its own s, so every click handler below refers to
        // its own item and not to the last one in the list.
        foreach (GroomDressUpItem s in data.flowers)
        {
            GameObject button = Instantiate(categoryItem);
            button.transform.SetParent(itemsScroll, false);
            button.transform.GetChild(0).GetComponent<Image>().sprite = s.sprite;
            button.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
            // The lock overlay is chosen once, when the button is built, while the unlocked flag
            // is read again on every click.
            if(!s.unlocked){
                button.transform.GetChild(1).gameObject.SetActive(true);
            }
            button.GetComponent<Button>().onClick.AddListener(() =>
            {
                if(s.unlocked){
                    ChangeFlower(s.sprite, true);
                    // The saved value is the position in data.flowers found by IndexOf, so it
                    // stays valid only while the list order stays the same.
                    PlayerPrefs.SetInt("GroomFlower", data.flowers.IndexOf(s));
                    PlayerPrefs.Save();
                }else{
                    // The list, index and source tag are put on AdsManager's static fields before
                    // the ad request, so the code reached through UnLock can tell which item to
                    // unlock.
                    AdsManager.itemsList = data.flowers;
                    AdsManager.indexOfItemToUnlock = data.flowers.IndexOf(s);
                    AdsManager.watchVideoInitiatedFromSalon = "GroomDressUp";
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁flowers");
                    // UnLock runs 0.5 seconds later on this component, whatever the ad call does.
                    Invoke(nameof(UnLock), 0.5f);
                }
            });
        }

        // The Animator sits two levels above Content, on the scroll view, and its "Open" trigger
        // shows the panel after it is filled.
        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Called only by name through Invoke in the locked-item handlers.
    /// </summary>
    void UnLock()
    {
        AdsManager.Instance.VideoRewarded();
    }

    /// <summary>
    /// Same flow as flowers, using GroomShoes entries, so ChangeShoes gets the whole entry.
    /// </summary>
    public void OpenShoesCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
            DefaultShoes(true);
            PlayerPrefs.DeleteKey("GroomShoes");
            PlayerPrefs.Save();
        });


        foreach (GroomShoes s in data.shoes)
        {
            GameObject button = Instantiate(categoryItem);
            button.transform.SetParent(itemsScroll, false);
            button.transform.GetChild(0).GetComponent<Image>().sprite = s.Shoes;
            button.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
            if(!s.unlocked){
                button.transform.GetChild(1).gameObject.SetActive(true);
            }
            button.GetComponent<Button>().onClick.AddListener(() =>
            {
                if(s.unlocked){
                    ChangeShoes(s, true);
                    PlayerPrefs.SetInt("GroomShoes", data.shoes.IndexOf(s));
                    PlayerPrefs.Save();
                }else{
                    AdsManager.itemsList = data.shoes;
                    AdsManager.indexOfItemToUnlock = data.shoes.IndexOf(s);
                    AdsManager.watchVideoInitiatedFromSalon = "GroomDressUp";
                    // Only the shoes path sets this extra flag, because shoes use GroomShoes
                    // entries instead of GroomDressUpItem.
                    AdsManager.isGroomShoes = true;
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁shoes");
                    Invoke(nameof(UnLock), 0.5f);
                }
            });
        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as flowers, over data.pants with the GroomPants key.
    /// </summary>
    public void OpenPantsCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
            DefaultPants(true);
            PlayerPrefs.DeleteKey("GroomPants");
            PlayerPrefs.Save();
        });


        foreach (GroomDressUpItem s in data.pants)
        {
            GameObject button = Instantiate(categoryItem);
            button.transform.SetParent(itemsScroll, false);
            button.transform.GetChild(0).GetComponent<Image>().sprite = s.sprite;
            button.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
            if(!s.unlocked){
                button.transform.GetChild(1).gameObject.SetActive(true);
            }
            button.GetComponent<Button>().onClick.AddListener(() =>
            {
                if(s.unlocked){
                    ChangePants(s.sprite, true);
                    PlayerPrefs.SetInt("GroomPants", data.pants.IndexOf(s));
                    PlayerPrefs.Save();
                }else{
                    AdsManager.itemsList = data.pants;
                    AdsManager.indexOfItemToUnlock = data.pants.IndexOf(s);
                    AdsManager.watchVideoInitiatedFromSalon = "GroomDressUp";
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁pants");
                    Invoke(nameof(UnLock), 0.5f);
                }
            });
        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as flowers, over data.shirts with the GroomShirt key.
    /// </summary>
    public void OpenShirtsCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
            DefaultShirt(true);
            PlayerPrefs.DeleteKey("GroomShirt");
            PlayerPrefs.Save();
        });


        foreach (GroomDressUpItem s in data.shirts)
        {
            GameObject button = Instantiate(categoryItem);
            button.transform.SetParent(itemsScroll, false);
            button.transform.GetChild(0).GetComponent<Image>().sprite = s.sprite;
            button.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
            if(!s.unlocked){
                button.transform.GetChild(1).gameObject.SetActive(true);
            }
            button.GetComponent<Button>().onClick.AddListener(() =>
            {

                if(s.unlocked){
                    ChangeShirt(s.sprite, true);
                    PlayerPrefs.SetInt("GroomShirt", data.shirts.IndexOf(s));
                    PlayerPrefs.Save();
                }else{
                    AdsManager.itemsList = data.shirts;
                    AdsManager.indexOfItemToUnlock = data.shirts.IndexOf(s);
                    AdsManager.watchVideoInitiatedFromSalon = "GroomDressUp";
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁shirts");
                    Invoke(nameof(UnLock), 0.5f);
                }
            });
        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Same flow as flowers, over data.jackets with the GroomJacket key.
    /// </summary>
    public void OpenJacketsCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
            DefaultJacket(true);
            PlayerPrefs.DeleteKey("GroomJacket");
            PlayerPrefs.Save();
        });


        foreach (GroomDressUpItem s in data.jackets)
        {
            GameObject button = Instantiate(categoryItem);
            button.transform.SetParent(itemsScroll, false);
            button.transform.GetChild(0).GetComponent<Image>().sprite = s.sprite;
            button.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;

            if(!s.unlocked){
                button.transform.GetChild(1).gameObject.SetActive(true);
            }
            button.GetComponent<Button>().onClick.AddListener(() =>
            {

                if(s.unlocked){
                    ChangeJacket(s.sprite, true);
                    PlayerPrefs.SetInt("GroomJacket", data.jackets.IndexOf(s));
                    PlayerPrefs.Save();
                }else{
                    AdsManager.itemsList = data.jackets;
                    AdsManager.indexOfItemToUnlock = data.jackets.IndexOf(s);
                    AdsManager.watchVideoInitiatedFromSalon = "GroomDressUp";
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁jackets");
                    Invoke(nameof(UnLock), 0.5f);
                }
            });
        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Ties and bow ties share one scroll: tie buttons come first, then bow tie buttons, and a
    /// single reset button clears both.
    /// </summary>
    public void OpenTiesCategory()
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(()=>{ResetTieOrBowTie();});

        foreach (GroomDressUpItem s in data.ties)
        {
            GameObject button = Instantiate(categoryItem);
            button.transform.SetParent(itemsScroll, false);
            button.transform.GetChild(0).GetComponent<Image>().sprite = s.sprite;
            button.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
            if(!s.unlocked){
                button.transform.GetChild(1).gameObject.SetActive(true);
            }
            button.GetComponent<Button>().onClick.AddListener(() =>
            {

                if(s.unlocked){
                    ChangeTie(s.sprite, true);
                    // Deleting the other key keeps at most one of GroomTie and GroomBowTie saved,
                    // matching the single neck piece on screen.
                    PlayerPrefs.DeleteKey("GroomBowTie");
                    PlayerPrefs.SetInt("GroomTie", data.ties.IndexOf(s));
                    PlayerPrefs.Save();
                }else{
                    AdsManager.itemsList = data.ties;
                    AdsManager.indexOfItemToUnlock = data.ties.IndexOf(s);
                    AdsManager.watchVideoInitiatedFromSalon = "GroomDressUp";
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁ties");
                    Invoke(nameof(UnLock), 0.5f);
                }
            });
        }

        // Bow tie buttons are appended after the tie buttons in the same Content.
        foreach (GroomDressUpItem s in data.bowties)
        {
            GameObject button = Instantiate(categoryItem);
            button.transform.SetParent(itemsScroll, false);
            button.transform.GetChild(0).GetComponent<Image>().sprite = s.sprite;
            button.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
            if(!s.unlocked){
                button.transform.GetChild(1).gameObject.SetActive(true);
            }
            button.GetComponent<Button>().onClick.AddListener(() =>
            {

                if(s.unlocked){
                    ChangeBowTie(s.sprite, true);
                    // Mirror of the tie handler: saving a bow tie removes any saved tie.
                    PlayerPrefs.DeleteKey("GroomTie");
                    PlayerPrefs.SetInt("GroomBowTie", data.bowties.IndexOf(s));
                    PlayerPrefs.Save();
                }else{
                    AdsManager.itemsList = data.bowties;
                    AdsManager.indexOfItemToUnlock = data.bowties.IndexOf(s);
                    AdsManager.watchVideoInitiatedFromSalon = "GroomDressUp";
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁bowties");
                    Invoke(nameof(UnLock), 0.5f);
                }
            });
        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Restores the character's default neck piece with effects and clears both saved neck keys.
    /// </summary>
    private void ResetTieOrBowTie()
        {
            DefaultTieOrBowTie(true);
            PlayerPrefs.DeleteKey("GroomTie");
            PlayerPrefs.DeleteKey("GroomBowTie");
            PlayerPrefs.Save();
        }



    /// <summary>
    /// Requests two ads, then starts the transition to CakeMaker. The coroutine waits, so the scene
    /// does not change in the same frame as the ad calls.
    /// </summary>
    public void LoadNextLevel()
    {
        SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 2, "点击下一步");
        SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "全屏视屏弹出后");
        StartCoroutine(Transition("CakeMaker"));
    }

    /// <summary>
    /// Goes to MapScene. The escape key in Update also uses this path.
    /// </summary>
    public void BackToMap()
    {
        SDKManager.Instance.RepeatShowBan(2f, 30, "进入首页展示Banner");
        SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "点击返回选择界面");
        StartCoroutine(Transition("MapScene"));
    }

    /// <summary>
    /// Unlike BackToMap, this clears the saved outfit before leaving, so a later visit starts from
    /// the defaults.
    /// </summary>
    public void BackToHome()
    {
        SDKManager.Instance.RepeatShowBan(2f, 30, "进入首页展示Banner");
        PlayerPrefs.DeleteKey("GroomTie");
        PlayerPrefs.DeleteKey("GroomBowTie");
        PlayerPrefs.DeleteKey("GroomShoes");
        PlayerPrefs.DeleteKey("GroomPants");
        PlayerPrefs.DeleteKey("GroomShirt");
        PlayerPrefs.DeleteKey("GroomFlower");
        PlayerPrefs.DeleteKey("GroomJacket");
        // Sets this string preference for a reader outside this class; it is saved together with
        // the key deletions above.
        PlayerPrefs.SetString("ShowCrossIntersitital", "DAAA");
        PlayerPrefs.Save();
        StartCoroutine(Transition("HomeScene"));
    }

    /// <summary>
    /// The scene changes 1.1 seconds after the call: a 0.4 second wait, then the transition
    /// overlay's animation, then 0.7 seconds more.
    /// </summary>
    public IEnumerator Transition(string scene)
    {
        yield return new WaitForSeconds(0.4f);
        // Activating the Transition object before playing its state lets the animation start from
        // a hidden overlay.
        GameObject.Find("Canvas").transform.Find("Transition").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("Transition").GetComponent<Animator>().Play("Transition");
        yield return new WaitForSeconds(0.7f);

        // Only the home route shows this extra ad, and it is requested just before loading, after
        // the overlay has covered the screen.
        if (scene == "HomeScene")
        {
            SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 1, "返回首页展示全屏");
        }

        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// Handles the escape key, which Unity also reports for the Android back button.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            // Looked up every time the key is pressed, because the promotion canvas may or may not
            // exist in the scene.
            GameObject canvasPromotion = GameObject.Find("CanvasPromotion");

            if (canvasPromotion != null)
            {
                // An open offerwall takes the first press, which only closes it; a later press, or
                // one with no offerwall open, leaves for the map.
                if (canvasPromotion.transform.Find("CrossPromotionOfferwall").gameObject.activeSelf)
                {
                    canvasPromotion.transform.Find("CrossPromotionOfferwall").gameObject.SetActive(false);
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
