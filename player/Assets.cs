// The data assets, made once a run and shared by every scene that uses them, as Unity assets are.
// Three items a list, the last one locked; art is blank or a plain colour, named after what it is.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public partial class Scenes
{
    /// <summary>
    /// The four data assets are built lazily by the properties below and kept in these fields. For
    /// as long as this Scenes object lives, each later scene that asks for one gets the same
    /// instance and the same sprites.
    /// </summary>
    BrideDressUpData brideData;
    GroomDressUpData groomData;
    MakeUpSalonData makeUpData;
    CakeMakerData cakeData;

    /// <summary>
    /// Calls item with 1, 2 and 3 in turn, so each list made through it has three entries. Callers
    /// number names from these, such as "Dress1" to "Dress3", and set unlocked while i &lt; 3,
    /// which leaves only the third entry locked.
    /// </summary>
    static List<T> Three<T>(Func<int, T> item) => Enumerable.Range(1, 3).Select(item).ToList();

    /// <summary>
    /// Wraps the whole texture in a sprite with its pivot at the centre; an 8 by 8 texture gives a
    /// rect from (0,0) to (8,8).
    /// </summary>
    static Sprite SpriteOf(Texture2D texture) => Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

    BrideDressUpData BrideData => brideData ?? (brideData = MakeBrideData());

    static BrideDressUpData MakeBrideData()
    {
        var data = ScriptableObject.CreateInstance<BrideDressUpData>();
        // The flag decides the default veil: Bride1 gets one and Bride2 gets null.
        data.characters = new List<BrideGirl> { BrideGirl("Bride1", true), BrideGirl("Bride2", false) };
        // Shared by the seven single-sprite categories below; each call yields three items named
        // from the category, two unlocked and one locked.
        List<DressUpItem> items(string name) => Three(i => new DressUpItem { sprite = Blank(name + i), unlocked = i < 3 });
        data.dresses = items("Dress");
        data.bracelets = items("Bracelet");
        data.earrings = items("Earrings");
        data.tiaras = items("Tiara");
        data.veils = items("Veil");
        data.bouquets = items("Bouquet");
        data.necklaces = items("Necklace");
        // Each shoe item carries a left and a right sprite named in step, such as "ShoeLeft2" and
        // "ShoeRight2".
        data.shoes = Three(i => new Shoes { leftShoe = Blank("ShoeLeft" + i), rightShoe = Blank("ShoeRight" + i), unlocked = i < 3 });
        // The second hair has no back layer, so one of the three entries in this list has a null
        // backHair.
        data.hairs = Three(i => new Hair { frontHair = Blank("HairFront" + i), backHair = i == 2 ? null : Blank("HairBack" + i), unlocked = i < 3 });
        return data;
    }

    /// <summary>
    /// Every part is a blank 4 by 4 sprite named from the character, such as "Bride1Torso". The
    /// exceptions are eyebrow and mouth, which are 16 by 16 opaque textures in brown and pink.
    /// </summary>
    static BrideGirl BrideGirl(string name, bool veil) => new BrideGirl
    {
        torso = Blank(name + "Torso"), legs = Blank(name + "Legs"), face = Blank(name + "Face"), neck = Blank(name + "Neck"),
        nose = Blank(name + "Nose"), eye = Blank(name + "Eye"),
        eyebrow = Filled(name + "Eyebrow", 16, new Color(0.3f, 0.2f, 0.1f, 1)), mouth = Filled(name + "Mouth", 16, new Color(0.8f, 0.4f, 0.4f, 1)),
        defaultDress = Blank(name + "DefaultDress"), defaultBracelet = Blank(name + "DefaultBracelet"),
        defaultEarrings = Blank(name + "DefaultEarrings"), defaultTiara = Blank(name + "DefaultTiara"),
        defaultVeil = veil ? Blank(name + "DefaultVeil") : null, defaultBouquet = Blank(name + "DefaultBouquet"),
        defaultNecklace = Blank(name + "DefaultNecklace"),
        defaultShoes = new Shoes { leftShoe = Blank(name + "DefaultShoeLeft"), rightShoe = Blank(name + "DefaultShoeRight") },
        defaultHair = new Hair { frontHair = Blank(name + "DefaultHairFront"), backHair = Blank(name + "DefaultHairBack") }
    };

    GroomDressUpData GroomData => groomData ?? (groomData = MakeGroomData());

    static GroomDressUpData MakeGroomData()
    {
        var data = ScriptableObject.CreateInstance<GroomDressUpData>();
        // The flag picks the groom's default neckwear: Groom1 gets a tie and Groom2 a bow tie.
        data.characters = new List<Groom> { Groom("Groom1", true), Groom("Groom2", false) };
        List<GroomDressUpItem> items(string name) => Three(i => new GroomDressUpItem { sprite = Blank(name + i), unlocked = i < 3 });
        data.flowers = items("Flower");
        data.pants = items("Pants");
        data.shirts = items("Shirt");
        data.jackets = items("Jacket");
        data.ties = items("Tie");
        data.bowties = items("BowTie");
        // Groom shoes are a single sprite per item rather than a left and right pair.
        data.shoes = Three(i => new GroomShoes { Shoes = Blank("GroomShoes" + i), unlocked = i < 3 });
        return data;
    }

    /// <summary>
    /// Exactly one of defaultTie and defaultBowTie is set, chosen by the tie flag, so a groom never
    /// starts with both or neither.
    /// </summary>
    static Groom Groom(string name, bool tie) => new Groom
    {
        head = Blank(name + "Head"), leftHand = Blank(name + "LeftHand"), rightHand = Blank(name + "RightHand"),
        defaultPants = Blank(name + "DefaultPants"), defaultShirt = Blank(name + "DefaultShirt"),
        defaultJacket = Blank(name + "DefaultJacket"), defaultFlower = Blank(name + "DefaultFlower"),
        defaultTie = tie ? Blank(name + "DefaultTie") : null, defaultBowTie = tie ? null : Blank(name + "DefaultBowTie"),
        defaultShoes = new GroomShoes { Shoes = Blank(name + "DefaultShoes") }
    };

    MakeUpSalonData MakeUpData => makeUpData ?? (makeUpData = MakeMakeUpData());

    static MakeUpSalonData MakeMakeUpData()
    {
        var data = ScriptableObject.CreateInstance<MakeUpSalonData>();
        data.characters = new List<MakeUpGirl> { MakeUpGirl("Girl1"), MakeUpGirl("Girl2") };
        // Both glosses are 16 by 16 at alpha 0.5; the lip gloss is white and the blush gloss a
        // faint pink.
        data.lipGloss = Filled("LipGloss", 16, new Color(1, 1, 1, 0.5f));
        data.blushGloss = Filled("BlushGloss", 16, new Color(1, 0.9f, 0.9f, 0.5f));
        // Each lipstick pairs an opaque 16 by 16 colour texture with a blank swatch sprite named
        // after it.
        data.lips = new List<Lips>
        {
            new Lips { texture = Filled("LipstickRed", 16, new Color(0.9f, 0.1f, 0.2f, 1)), colorSprite = Blank("LipstickRedSwatch") },
            new Lips { texture = Filled("LipstickPink", 16, new Color(1, 0.5f, 0.7f, 1)), colorSprite = Blank("LipstickPinkSwatch") },
            new Lips { texture = Filled("LipstickPlum", 16, new Color(0.5f, 0.1f, 0.3f, 1)), colorSprite = Blank("LipstickPlumSwatch") }
        };
        data.eyes = new List<Sprite>
        {
            SpriteOf(Filled("EyeBlue", 8, new Color(0.2f, 0.4f, 0.9f, 1))), SpriteOf(Filled("EyeGreen", 8, new Color(0.2f, 0.7f, 0.3f, 1))),
            SpriteOf(Filled("EyeBrown", 8, new Color(0.4f, 0.25f, 0.1f, 1)))
        };
        // Each brow type gets a dark and a light entry. The texture is opaque, while the paired
        // color repeats the same shade at alpha 0.6. Types 1 to 4 differ only in texture names,
        // such as "BrowType3Light".
        List<Eyebrow> brows(int type) => new List<Eyebrow>
        {
            new Eyebrow { texture = Filled("BrowType" + type + "Dark", 16, new Color(0.2f, 0.1f, 0.05f, 1)), color = new Color(0.2f, 0.1f, 0.05f, 0.6f) },
            new Eyebrow { texture = Filled("BrowType" + type + "Light", 16, new Color(0.6f, 0.45f, 0.3f, 1)), color = new Color(0.6f, 0.45f, 0.3f, 0.6f) }
        };
        data.eyebrowsType1 = brows(1);
        data.eyebrowsType2 = brows(2);
        data.eyebrowsType3 = brows(3);
        data.eyebrowsType4 = brows(4);
        data.eyeLiners = new List<Texture2D> { Filled("EyeLinerBlack", 16, new Color(0, 0, 0, 1)) };
        data.eyeLashes = new List<Texture2D> { Filled("EyeLashesBlack", 16, new Color(0, 0, 0, 1)) };
        // Starts as a 16 by 16 white texture at alpha 0.8, and the loop then sets its bottom row,
        // 16 of the 256 pixels, to Color.clear.
        data.eyeShadowTexture = Filled("EyeShadow", 16, new Color(1, 1, 1, 0.8f));
        for (int x = 0; x < 16; x++) data.eyeShadowTexture.SetPixel(x, 0, Color.clear);
        // The two eye shadow tints differ in alpha: purple at 0.5 and gold fully opaque.
        data.eyeShadowColors = new List<Color> { new Color(0.5f, 0.2f, 0.6f, 0.5f), new Color(0.9f, 0.7f, 0.2f, 1) };
        return data;
    }

    /// <summary>
    /// Unlike the bride, this girl's eye is an 8 by 8 sprite, and her eyebrow, mouth and eyelash
    /// are 64 by 64 opaque textures.
    /// </summary>
    static MakeUpGirl MakeUpGirl(string name) => new MakeUpGirl
    {
        torso = Blank(name + "Torso"), face = Blank(name + "Face"), neck = Blank(name + "Neck"), nose = Blank(name + "Nose"),
        eye = SpriteOf(Filled(name + "Eye", 8, new Color(0.3f, 0.3f, 0.3f, 1))),
        eyebrow = Filled(name + "Eyebrow", 64, new Color(0.3f, 0.2f, 0.1f, 1)), mouth = Filled(name + "Mouth", 64, new Color(0.8f, 0.4f, 0.4f, 1)),
        eyeLash = Filled(name + "EyeLash", 64, new Color(0, 0, 0, 1))
    };

    CakeMakerData CakeData => cakeData ?? (cakeData = MakeCakeData());

    static CakeMakerData MakeCakeData()
    {
        var data = ScriptableObject.CreateInstance<CakeMakerData>();
        // There are five defaults: layer, base, third-layer decoration, ring and topping. Figures,
        // flowers and ribbons get no default sprite here.
        data.defaultCakeLayerSprite = Blank("DefaultCakeLayer");
        data.defaultCakeBaseSprite = Blank("DefaultCakeBase");
        data.defaultCake3rdLayerDecorationSprite = Blank("DefaultCakeDecoration");
        data.defaultCakeRingSprite = Blank("DefaultCakeRing");
        data.defaultCakeToppingSprite = Blank("DefaultCakeTopping");
        List<CakeItem> items(string name) => Three(i => new CakeItem { sprite = Blank(name + i), unlocked = i < 3 });
        data.cakeLayers = items("CakeLayer");
        data.cakeBases = items("CakeBase");
        data.cakeDecorations = items("CakeDecoration");
        data.cakeRings = items("CakeRing");
        data.cakeFigures = items("CakeFigures");
        data.cakeFlowers = items("CakeFlowers");
        data.cakeRibbons = items("CakeRibbon");
        data.cakeToppings = items("CakeTopping");
        return data;
    }
}
