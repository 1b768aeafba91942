using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Drives the cake maker. Each category fills the item scroll from its CakeMakerData list, a pick
/// is shown on the cake and its index saved under the key WeddingCeremonyGameManager.LoadCake
/// reads.
/// </summary>
public class CakeMakerGameManager : MonoBehaviour
{
    [Header("SO Data")]
    public CakeMakerData data;

    [Header("Prefabs")]
    public GameObject categoryItem;

    Transform itemsScroll;

    Transform canvas;

    Transform cake;

    void Start()
    {
        // Works on a runtime copy of the asset, as the dress-up managers do.
        data = Instantiate(data);
        data.LoadDataFromPrefs();

        canvas = GameObject.Find("Canvas").transform;
        // AdsManager hides an unlocked item's lock under this same path.
        itemsScroll = canvas.Find("MainMenu/AnimationHolder/CategoryItemsScroll/Viewport/Content");
        cake = canvas.Find("MainMenu/AnimationHolder/Cake");

        LoadDefaultCake();
    }

    /// <summary>
    /// Wipes every saved cake part, so each visit starts from the data's defaults.
    /// </summary>
    public void LoadDefaultCake()
    {
        PlayerPrefs.DeleteKey("CakeBase");
        PlayerPrefs.DeleteKey("CakeLayer");
        PlayerPrefs.DeleteKey("CakeToppings");
        PlayerPrefs.DeleteKey("CakeDecoration");
        PlayerPrefs.DeleteKey("CakeRings");
        PlayerPrefs.DeleteKey("CakeRibbon");
        PlayerPrefs.DeleteKey("CakeFlowers");
        PlayerPrefs.DeleteKey("CakeFigures");

        PlayerPrefs.Save();

        ChangePart(data.defaultCakeBaseSprite, "CakeBase");
        ChangePart(data.defaultCakeLayerSprite, "FirstCakeLayer", "SecondCakeLayer", "ThirdCakeLayer");
        ChangePart(data.defaultCakeToppingSprite, "FirstCakeLayer/FirstCakeLayerTopping", "SecondCakeLayer/SecondCakeLayerTopping", "ThirdCakeLayer/ThirdCakeLayerTopping");
        ChangePart(data.defaultCakeRingSprite, "FirstCakeLayer/Ring", "SecondCakeLayer/Ring", "ThirdCakeLayer/Ring");
        ChangePart(data.defaultCake3rdLayerDecorationSprite, "ThirdCakeLayer/Decoration");
        ChangePart(data.defaultCakeRibbonSprite, "SecondCakeLayer/Ribbon");
        ChangePart(data.defaultCakeFlowersSprite, "ThirdCakeLayer/Flowers");
        ChangePart(data.defaultFiguresSprite, "ThirdCakeLayer/FiguresOnTop");
    }

    /// <summary>
    /// Shows the sprite on each named part of the cake. With no sprite the parts are hidden, as
    /// the ceremony hides a part that has neither a saved nor a default sprite.
    /// </summary>
    public void ChangePart(Sprite sprite, params string[] parts)
    {
        foreach (string part in parts)
        {
            cake.Find(part).gameObject.SetActive(sprite != null);
            cake.Find(part).GetComponent<Image>().sprite = sprite;
        }
    }

    /// <summary>
    /// Child 0 is the permanent default button, so only the generated items are destroyed and
    /// the default button's old listeners are removed.
    /// </summary>
    public void ClearItemsScroll()
    {
        for (var i = 1; i < itemsScroll.childCount; i++)
        {
            Destroy(itemsScroll.GetChild(i).gameObject);
        }

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();

        itemsScroll.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
    }

    public void OpenLayersCategory()
    {
        OpenCategory(data.cakeLayers, "CakeLayer", data.defaultCakeLayerSprite, "FirstCakeLayer", "SecondCakeLayer", "ThirdCakeLayer");
    }

    public void OpenBasesCategory()
    {
        OpenCategory(data.cakeBases, "CakeBase", data.defaultCakeBaseSprite, "CakeBase");
    }

    public void OpenToppingsCategory()
    {
        OpenCategory(data.cakeToppings, "CakeToppings", data.defaultCakeToppingSprite, "FirstCakeLayer/FirstCakeLayerTopping", "SecondCakeLayer/SecondCakeLayerTopping", "ThirdCakeLayer/ThirdCakeLayerTopping");
    }

    public void OpenRingsCategory()
    {
        OpenCategory(data.cakeRings, "CakeRings", data.defaultCakeRingSprite, "FirstCakeLayer/Ring", "SecondCakeLayer/Ring", "ThirdCakeLayer/Ring");
    }

    public void OpenDecorationsCategory()
    {
        OpenCategory(data.cakeDecorations, "CakeDecoration", data.defaultCake3rdLayerDecorationSprite, "ThirdCakeLayer/Decoration");
    }

    public void OpenRibbonsCategory()
    {
        OpenCategory(data.cakeRibbons, "CakeRibbon", data.defaultCakeRibbonSprite, "SecondCakeLayer/Ribbon");
    }

    public void OpenFlowersCategory()
    {
        OpenCategory(data.cakeFlowers, "CakeFlowers", data.defaultCakeFlowersSprite, "ThirdCakeLayer/Flowers");
    }

    public void OpenFiguresCategory()
    {
        OpenCategory(data.cakeFigures, "CakeFigures", data.defaultFiguresSprite, "ThirdCakeLayer/FiguresOnTop");
    }

    /// <summary>
    /// Fills the scroll with one list, as the groom's categories do: the default button puts the
    /// default back and forgets the key, an unlocked pick is shown and saved under the key, and a
    /// locked one asks for a rewarded ad and is unlocked through AdsManager half a second later.
    /// </summary>
    void OpenCategory(List<CakeItem> items, string key, Sprite defaultSprite, params string[] parts)
    {
        ClearItemsScroll();

        itemsScroll.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
            ChangePart(defaultSprite, parts);
            PlayerPrefs.DeleteKey(key);
            PlayerPrefs.Save();
        });

        foreach (CakeItem item in items)
        {
            GameObject button = Instantiate(categoryItem);
            button.transform.SetParent(itemsScroll, false);
            button.transform.GetChild(0).GetComponent<Image>().sprite = item.sprite;
            button.transform.GetChild(0).GetComponent<Image>().preserveAspect = true;
            if (!item.unlocked)
            {
                button.transform.GetChild(1).gameObject.SetActive(true);
            }
            button.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (item.unlocked)
                {
                    ChangePart(item.sprite, parts);
                    PlayerPrefs.SetInt(key, items.IndexOf(item));
                    PlayerPrefs.Save();
                }
                else
                {
                    AdsManager.itemsList = items;
                    AdsManager.indexOfItemToUnlock = items.IndexOf(item);
                    AdsManager.watchVideoInitiatedFromSalon = "CakeMaker";
                    SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁" + key);
                    Invoke(nameof(UnLock), 0.5f);
                }
            });
        }

        itemsScroll.parent.parent.GetComponent<Animator>().SetTrigger("Open");
    }

    /// <summary>
    /// Grants the pending unlock through AdsManager.
    /// </summary>
    void UnLock()
    {
        AdsManager.Instance.VideoRewarded();
    }

    public void LoadNextLevel()
    {
        SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 2, "点击下一步");
        SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "全屏视屏弹出后");
        StartCoroutine(Transition("WeddingCeremony"));
    }

    /// <summary>
    /// Waits 0.4 s, plays the "Transition" animation, then waits 0.7 s more before loading.
    /// </summary>
    public IEnumerator Transition(string scene)
    {
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("Canvas").transform.Find("Transition").gameObject.SetActive(true);
        GameObject.Find("Canvas").transform.Find("Transition").GetComponent<Animator>().Play("Transition");
        yield return new WaitForSeconds(0.7f);
        SceneManager.LoadScene(scene);
    }
}
