// The MakeUpSalon, BrideDressUp, GroomDressUp, CakeMaker and WeddingCeremony scenes.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Scenes
{
    /// <summary>
    /// Root of the salon girl's head. Its paint targets and its eye and mouth layers all hang under
    /// it, and Make creates any missing parents along the way.
    /// </summary>
    const string MakeUpHead = "Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head";
    /// <summary>
    /// Shared by the dress-up and ceremony builders so both scenes find the bride at the same path.
    /// </summary>
    const string Bride = "Canvas/MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder";
    const string GroomPath = "Canvas/MainMenu/AnimationHolder/Groom";

    void MakeUpSalon()
    {
        Transition();
        Promotion();
        // Make caches by path. The first call for a path fixes its position and size, and any
        // later call for that path returns the same object unchanged.
        Picture("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Body1");
        Picture("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Neck1");
        Picture(MakeUpHead);
        Picture(MakeUpHead + "/Nose");
        Picture(MakeUpHead + "/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall");
        Picture(MakeUpHead + "/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight/EyeBall");
        // ItemProperties gets an Animator, and its scroll Content is made as a bare object with no
        // components.
        Make("Canvas/InterfaceHolder/ItemProperties").AddComponent<Animator>();
        Make("Canvas/InterfaceHolder/ItemProperties/ItemPropertiesScroll/Content");

        var manager = Make("MakeUpSalonGameManager").AddComponent<MakeUpSalonGameManager>();
        manager.data = MakeUpData;
        // The item property template is built under Prefabs, which is then deactivated. The
        // template and its Swatch button therefore stay inactive, and GameObject.Find does not
        // reach them.
        manager.itemPropertyPrefab = Make("Prefabs/ItemProperty");
        Hidden(Make("Prefabs"));
        Picture("Prefabs/ItemProperty/Swatch").gameObject.AddComponent<Button>();
        // Each paint target is a 128 by 128 clear RawImage at a fixed spot. Blush and its sparkles
        // share one rectangle at (540, 1150), 400 by 100.
        manager.blushGO = PaintTarget(MakeUpHead + "/BlushHolder/Blush", 540, 1150, 400, 100);
        manager.blushGlossGO = PaintTarget(MakeUpHead + "/BlushHolder/BlushSparkles", 540, 1150, 400, 100);
        manager.eyeShadowGOLeft = PaintTarget(MakeUpHead + "/EyesHolder/EyeHolderLeft/EyeShadow", 460, 1260, 120, 60);
        manager.eyeShadowGORight = PaintTarget(MakeUpHead + "/EyesHolder/EyeHolderRight/EyeShadow", 620, 1260, 120, 60);
        // The lash holders are made bare and kept by the manager. The loop below then hangs
        // painted EyeLash and Eyeliner children under these same cached objects.
        manager.eyeLashAndLinerGOLeft = Make(MakeUpHead + "/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner");
        manager.eyeLashAndLinerGORight = Make(MakeUpHead + "/EyesHolder/EyeHolderRight/EyeOpenRight/EyeLashesAndLiner");
        foreach (var side in new[] { "Left", "Right" })
        {
            // The sides use the eye shadow x values, 460 and 620, but the lash layers sit at y
            // 1240 rather than 1260 and are 40 high.
            float x = side == "Left" ? 460 : 620;
            PaintTarget($"{MakeUpHead}/EyesHolder/EyeHolder{side}/EyeOpen{side}/EyeLashesAndLiner/EyeLash", x, 1240, 120, 40);
            PaintTarget($"{MakeUpHead}/EyesHolder/EyeHolder{side}/EyeOpen{side}/EyeLashesAndLiner/Eyeliner", x, 1240, 120, 40);
        }
        // Lipstick and lip gloss cover exactly the same rectangle at (540, 1000), 200 by 100.
        manager.lipstickGO = PaintTarget(MakeUpHead + "/MouthHolder/MouthClosedHappyLipStick", 540, 1000, 200, 100);
        manager.lipStickGlossGO = PaintTarget(MakeUpHead + "/MouthHolder/MouthClosedHappyGloss", 540, 1000, 200, 100);
        manager.eyeBrowLeftGO = PaintTarget(MakeUpHead + "/EyeBrowLeft", 460, 1300, 120, 40);
        manager.eyeBrowRightGO = PaintTarget(MakeUpHead + "/EyeBrowRight", 620, 1300, 120, 40);

        // A null texture leaves a tool without a texture of its own; only Blush and Gloss get one.
        PaintTool("Lipstick", 20, null);
        PaintTool("Eyebrow", 10, null);
        PaintTool("EyeShadow", 16, null);
        PaintTool("Blush", 30, Filled("BlushPink", 16, new Color(1, 0.6f, 0.6f, 0.6f)));
        // Gloss reuses the lip gloss texture from the cached make-up data, so the tool and the
        // asset hold the same Texture2D object.
        PaintTool("Gloss", 20, MakeUpData.lipGloss);
        Make("Canvas/PaintTools/Brush", 540, 1000);
    }

    void PaintTool(string name, int brushSize, Texture2D texture)
    {
        // Each tool image sits at (100, 100) under Canvas/PaintTools with the default 100 by 100
        // size.
        var effects = Picture("Canvas/PaintTools/" + name, 100, 100).gameObject.AddComponent<PaintEffects>();
        effects.brushSize = brushSize;
        effects.texture = texture;
    }

    /// <summary>The scroll-item prefab: a Button, child 0 an Image, child 1 the lock, inactive.</summary>
    GameObject CategoryItem()
    {
        // Make returns the cached Prefabs object if one exists, so hiding it again changes
        // nothing.
        Hidden(Make("Prefabs"));
        var item = Make("Prefabs/CategoryItem");
        item.AddComponent<Button>();
        // Item is made before Lock so that SetParent appends them in that order, as children 0 and
        // 1.
        Picture("Prefabs/CategoryItem/Item");
        Hidden(Picture("Prefabs/CategoryItem/Lock").gameObject);
        return item;
    }

    /// <summary>The scroll content with its default button at child 0; the Animator two levels up.</summary>
    void ItemsScroll(string scroll)
    {
        // DefaultButton is the first object made under Content, so it lands at child 0.
        Make(scroll).AddComponent<Animator>();
        Picture(scroll + "/Viewport/Content/DefaultButton").gameObject.AddComponent<Button>();
    }

    void PopUps()
    {
        const string dialog = "Canvas/PopUps/PopUpDialog/AnimationHolder/Body";
        // The dialog root starts inactive. Under it are its No and Yes buttons and two separate
        // TextHeader texts, one in the content and one in the header.
        Hidden(Make("Canvas/PopUps/PopUpDialog"));
        Make(dialog + "/ButtonsHolder/ButtonNo").AddComponent<Button>();
        Make(dialog + "/ButtonsHolder/ButtonYes").AddComponent<Button>();
        Make(dialog + "/ContentHolder/TextBG/TextHeader").AddComponent<Text>();
        Make(dialog + "/HeaderHolder/TextHeader").AddComponent<Text>();
    }

    /// <summary>A dress-up slot: an Image, an Animator and a Particle child with a ParticleSystem.</summary>
    void Slot(string path)
    {
        Picture(path).gameObject.AddComponent<Animator>();
        Hidden(Make(path + "/Particle")).AddComponent<ParticleSystem>();
    }

    /// <summary>The bride with her make-up layers and clothes, as the dress-up and the ceremony find them.</summary>
    void BrideFigure()
    {
        // Bare figure parts get blank Images. The back hair hangs directly under AnimationHolder
        // rather than under the head, and so does the Veil slot below.
        Picture(Bride + "/Legs");
        Picture(Bride + "/Legs/Body");
        Picture(Bride + "/Legs/Body/Neck");
        Picture(Bride + "/Legs/Body/Neck/Head");
        Picture(Bride + "/Legs/Body/Neck/Head/HairFront");
        Picture(Bride + "/BackHair1");
        foreach (var slot in new[] { "Legs/Body/Neck/Head/EarringLeft", "Legs/Body/Neck/Head/EarringRight", "Legs/Body/Neck/Head/Tiara",
            "Legs/Body/Bouquet", "Legs/Body/Bracelet", "Legs/Body/Dress", "Legs/Body/Necklace", "Veil",
            "Legs/ShoesHolder/ShoeLeft", "Legs/ShoesHolder/ShoeRight" })
            Slot(Bride + "/" + slot);

        // Each make-up layer is a 16 by 16 fully clear RawImage texture named after the last
        // segment of its path, so "BlushHolder/BlushSparkles" gives a texture named
        // "BlushSparkles".
        const string head = Bride + "/Legs/Body/Neck/Head";
        foreach (var layer in new[] { "MouthHolder/MouthClosedHappyLipStick", "EyeBrowLeft", "EyeBrowRight", "BlushHolder/Blush", "BlushHolder/BlushSparkles",
            "EyesHolder/EyeHolderLeft/EyeShadow", "EyesHolder/EyeHolderRight/EyeShadow",
            "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/EyeLash", "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeLashesAndLiner/Eyeliner",
            "EyesHolder/EyeHolderRight/EyeLashesAndLiner/EyeLash", "EyesHolder/EyeHolderRight/EyeLashesAndLiner/Eyeliner" })
            Make(head + "/" + layer).AddComponent<RawImage>().texture = Filled(layer.Substring(layer.LastIndexOf('/') + 1), 16, Color.clear);
        Picture(head + "/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft");
        Picture(head + "/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall");
        Picture(head + "/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight");
        Picture(head + "/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight/EyeBall");
    }

    void GroomFigure()
    {
        // Three body parts get plain Images, and seven clothing slots get the Image, Animator and
        // hidden particle that Slot adds.
        foreach (var part in new[] { "Head", "LeftHand", "RightHand" }) Picture(GroomPath + "/" + part);
        foreach (var slot in new[] { "Pants", "Shirt", "Shoes", "Tie", "BowTie", "Jacket", "Flower" }) Slot(GroomPath + "/" + slot);
    }

    void BrideDressUp()
    {
        // Both dress-up scenes build in the same order: transition, promotion, pop-up dialog,
        // figure and scroll. The manager then gets the cached data and a category item template.
        Transition();
        Promotion();
        PopUps();
        BrideFigure();
        ItemsScroll("Canvas/MenuHolder/AnimationHolder/DressUpInterface/ButtonsHolder/AnimationHolder/Category Items Scroll");
        var manager = Make("BrideDressUpGameManager").AddComponent<BrideDressUpGameManager>();
        manager.data = BrideData;
        manager.categoryItem = CategoryItem();
    }

    void GroomDressUp()
    {
        Transition();
        Promotion();
        PopUps();
        GroomFigure();
        // The groom and cake scrolls share one path, while the bride's scroll sits deeper under
        // MenuHolder.
        ItemsScroll("Canvas/MainMenu/AnimationHolder/CategoryItemsScroll");
        var manager = Make("GroomDressUpGameManager").AddComponent<GroomDressUpGameManager>();
        manager.data = GroomData;
        manager.categoryItem = CategoryItem();
    }

    /// <summary>The cake's parts, as the cake maker and the ceremony find them.</summary>
    void CakeFigure()
    {
        // Each tier gets a layer with a topping child and a ring child. Only the second tier adds
        // a ribbon, and only the third carries decoration, flowers and figures, which makes
        // fourteen Images counting the base.
        const string cake = "Canvas/MainMenu/AnimationHolder/Cake";
        Picture(cake + "/CakeBase");
        foreach (var tier in new[] { "First", "Second", "Third" })
        {
            Picture($"{cake}/{tier}CakeLayer");
            Picture($"{cake}/{tier}CakeLayer/{tier}CakeLayerTopping");
            Picture($"{cake}/{tier}CakeLayer/Ring");
        }
        Picture(cake + "/SecondCakeLayer/Ribbon");
        foreach (var part in new[] { "Decoration", "Flowers", "FiguresOnTop" }) Picture(cake + "/ThirdCakeLayer/" + part);
    }

    void CakeMaker()
    {
        // Unlike the two dress-up scenes, no promotion or pop-up dialog is built here.
        Transition();
        CakeFigure();
        ItemsScroll("Canvas/MainMenu/AnimationHolder/CategoryItemsScroll");
        var manager = Make("CakeMakerGameManager").AddComponent<CakeMakerGameManager>();
        manager.data = CakeData;
        manager.categoryItem = CategoryItem();
    }

    void WeddingCeremony()
    {
        Transition();
        Promotion();
        Picture("Canvas/MainMenu/AnimationHolder/BG");
        BrideFigure();
        GroomFigure();
        CakeFigure();
        Picture("Canvas/InterfaceHolder/MenuHolder/AnimationHolder/ButtonsHolder/AnimationHolder/ButtonConffetii").gameObject.AddComponent<Button>();
        var manager = Make("WeddingCeremonyGameManager").AddComponent<WeddingCeremonyGameManager>();
        // These read the cached assets, so if the dress-up or cake scenes ran earlier on this
        // Scenes object, the ceremony gets the very same data objects.
        manager.brideData = BrideData;
        manager.groomData = GroomData;
        manager.cakeData = CakeData;
        // Each background pairs a blank sprite with a clip from Clip, one second of mono audio:
        // 44100 samples at 44100 Hz.
        manager.backgrounds = new List<BgAndSound>
        {
            new BgAndSound { BG = Blank("ChurchBackground"), sound = Clip("ChurchBells") },
            new BgAndSound { BG = Blank("SeasideBackground"), sound = Clip("SeasideWaves") },
            new BgAndSound { BG = Blank("GardenBackground"), sound = Clip("GardenBirds") }
        };
    }
}
