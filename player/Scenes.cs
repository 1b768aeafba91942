// The scenes, built in code when SceneManager.sceneLoaded names them: every object the scripts
// find by name or path, the components they get from it, and the fields the inspector would set.
// Placeholder art is blank and named after what it is. Any other scene name loads empty.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public partial class Scenes
{
    readonly Dictionary<string, GameObject> made = new Dictionary<string, GameObject>();

    public void Build(string scene)
    {
        made.Clear();
        if (SoundManager.Instance == null) MakeSoundManager();
        if (AdsManager.Instance == null) Make("AdsManager").AddComponent<AdsManager>();
        switch (scene)
        {
            case "Intro": Intro(); break;
            case "MapScene": MapScene(); break;
            case "SpaSalon": SpaSalon(); break;
            case "MakeUpSalon": MakeUpSalon(); break;
            case "BrideDressUp": BrideDressUp(); break;
            case "GroomDressUp": GroomDressUp(); break;
            case "CakeMaker": CakeMaker(); break;
            case "WeddingCeremony": WeddingCeremony(); break;
        }
    }

    /// <summary>The object at a path of names, made with any missing parents, placed at x, y in its parent.</summary>
    GameObject Make(string path, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        if (made.TryGetValue(path, out var go)) return go;
        int slash = path.LastIndexOf('/');
        go = new GameObject(path.Substring(slash + 1));
        if (slash > 0) go.transform.SetParent(Make(path.Substring(0, slash)).transform, false);
        var rect = (RectTransform)go.transform;
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(width, height);
        made[path] = go;
        return go;
    }

    /// <summary>An object with an Image showing a blank sprite of its own name.</summary>
    Image Picture(string path, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        var go = Make(path, x, y, width, height);
        var image = go.AddComponent<Image>();
        image.sprite = Blank(go.name);
        return image;
    }

    GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    static Sprite Blank(string name) => Sprite.Create(Filled(name, 4, Color.clear), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));

    static Texture2D Filled(string name, int size, Color color)
    {
        var texture = new Texture2D(size, size) { name = name };
        var pixels = texture.GetPixels();
        Array.Fill(pixels, color);
        texture.SetPixels(pixels);
        texture.Apply();
        return texture;
    }

    /// <summary>A RawImage with a blank texture, an AdvancedMobilePaint and a MeshCollider.</summary>
    GameObject PaintTarget(string path, float x, float y, float width, float height)
    {
        var go = Make(path, x, y, width, height);
        go.AddComponent<RawImage>().texture = Filled(go.name, 128, Color.clear);
        go.AddComponent<AdvancedMobilePaint.AdvancedMobilePaint>();
        go.AddComponent<MeshCollider>();
        return go;
    }

    void Transition()
    {
        Hidden(Make("Canvas/Transition")).AddComponent<Animator>();
    }

    /// <summary>A cross-promotion offerwall that is open when the scene starts.</summary>
    void Promotion()
    {
        Make("CanvasPromotion/CrossPromotionOfferwall");
    }

    /// <summary>One child AudioSource for each AudioSource field, named after the field, and a few shouts.</summary>
    void MakeSoundManager()
    {
        var go = Make("SoundManager");
        var manager = go.AddComponent<SoundManager>();
        foreach (var field in typeof(SoundManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
            if (field.FieldType == typeof(AudioSource))
                field.SetValue(manager, Make("SoundManager/" + field.Name).AddComponent<AudioSource>());
        manager.shouts = new List<AudioClip> { Clip("shout1"), Clip("shout2"), Clip("shout3") };
        manager.groomShouts = new List<AudioClip> { Clip("groomShout1"), Clip("groomShout2") };
    }

    static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

    void Intro()
    {
        var bar = Picture("Canvas/LoadingBar");
        bar.fillAmount = 0;
        Make("IntroLoading").AddComponent<IntroLoading>().progressBar = bar;
    }

    void MapScene()
    {
        Make("SystemBack").AddComponent<SystemBack>();
        var item = Make("Canvas/Map/Castle", 300, 900).AddComponent<ItemToUnLock>();
        item.ItemName = "Castle";
        item.Itemimg = Picture("Canvas/Map/Castle");
        item.Lockimg = Picture("Canvas/Map/Castle/Lock");
        item.LockBtn = Make("Canvas/Map/Castle/Lock").AddComponent<Button>();
    }
}
