// The SpaSalon scene: the girl, the four paint targets, one tool of each type and a goal.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class Scenes
{
    /// <summary>
    /// Head parts are addressed as SpaHead + "/" + name, so renaming a node in this path moves
    /// every face part, pimple, brow hair, soap target and eye circle made below it.
    /// </summary>
    const string SpaHead = "Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head";

    /// <summary>
    /// The four paint targets are made before the manager and the tools because both are handed
    /// those same objects, and each ToolType value gets exactly one Tool.
    /// </summary>
    void SpaSalon()
    {
        Make("Canvas/TopLimit", 540, 1500);
        Picture("Canvas/Tutorial");
        Transition();
        Promotion();

        Picture("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Body1");
        Picture("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Neck1");
        Picture("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/CucumberLeft");
        Picture("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/CucumberRight");
        Picture(SpaHead);
        foreach (var part in new[] { "Nose", "EyeBrowLeft", "EyeBrowRight",
            "EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft", "EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight" })
            Picture(SpaHead + "/" + part);
        Hidden(Picture(SpaHead + "/EyesHolder/EyeHolderLeft/EyeClosedLeft").gameObject);
        Hidden(Picture(SpaHead + "/EyesHolder/EyeHolderRight/EyeClosedRight").gameObject);
        // i runs 1 to 3, giving BrowHair1 to BrowHair3 and Pimple1 to Pimple3 a Collider2D each,
        // and each pimple a Steamed child passed to Hidden.
        for (int i = 1; i <= 3; i++)
        {
            Picture(SpaHead + "/FuzzyBrowHolder/BrowHair" + i).gameObject.AddComponent<Collider2D>();
            Picture(SpaHead + "/PimplesTarget/Pimple" + i).gameObject.AddComponent<Collider2D>();
            Hidden(Picture(SpaHead + "/PimplesTarget/Pimple" + i + "/Steamed").gameObject);
        }

        // The targets stay in locals so one object reaches both a manager field and a tool's
        // target array; the left and right eye circles share the single EyeCircleRemover.
        var soap = PaintTarget(SpaHead + "/SoapTarget", 540, 1200, 400, 400);
        var tanning = PaintTarget("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/TanningTarget", 540, 500, 400, 600);
        var circleLeft = PaintTarget(SpaHead + "/EyesHolder/EyeHolderLeft/EyeCircleLeft", 460, 1250, 100, 60);
        var circleRight = PaintTarget(SpaHead + "/EyesHolder/EyeHolderRight/EyeCircleRight", 620, 1250, 100, 60);

        var manager = Make("SpaSalonGameManager").AddComponent<SpaSalonGameManager>();
        // The manager gets a SpaSalonData made at run time, holding the two girls built by
        // SpaGirl.
        manager.Data = ScriptableObject.CreateInstance<SpaSalonData>();
        manager.Data.girls = new List<SpaGirl> { SpaGirl("Girl1"), SpaGirl("Girl2") };
        manager.soapTarget = soap;
        manager.tanningTarget = tanning;
        manager.circleLeft = circleLeft;
        manager.circleRight = circleRight;

        // One array serves Sponge, Towel, Shower and FaceMask, so all four paint the soap target.
        var soapOnly = new[] { soap };
        // x steps by 100 per tool, from 100 for Sponge to 1100 for Steamer, while Tool passes 100
        // as the second coordinate for all of them.
        Tool(ToolType.Sponge, 100, soapOnly, Filled("SoapFoam", 16, new Color(1, 1, 1, 0.9f)));
        Tool(ToolType.Towel, 200, soapOnly, Filled("TowelWipe", 16, Color.clear));
        var shower = Tool(ToolType.Shower, 300, soapOnly, Filled("ShowerWater", 16, Color.clear));
        Make("Canvas/Tools/Shower/ShowerHead/Water").AddComponent<ParticleSystem>();
        Make("Canvas/Tools/Shower/ShowerHead/ToolTip");
        Tool(ToolType.FaceMask, 400, soapOnly, Filled("FaceMaskCream", 16, new Color(0.6f, 0.8f, 0.5f, 1)));
        Hidden(Picture("Canvas/Tools/FaceMask/MaskOverlay").gameObject);
        Tool(ToolType.EyeCircleRemover, 500, new[] { circleLeft, circleRight }, Filled("EyeCircleCream", 16, new Color(0.95f, 0.8f, 0.7f, 1)));
        Make("Canvas/Tools/EyeCircleRemover/Remover/Tip");
        // TanningCream gets no pattern texture; its colour and its TanningMask are set on the Tool
        // instead.
        var cream = Tool(ToolType.TanningCream, 600, new[] { tanning }, null);
        cream.color = new Color(0.8f, 0.55f, 0.35f, 1);
        cream.mask = TanningMask();
        Picture("Canvas/Tools/TanningCream/TanningCream/Applicator/Tip");
        Picture("Canvas/Tools/TanningCream/TanningCream/CreamBase");
        // Bandage, Cucumber, PimplePopper, Tweezers and Steamer get an empty target array rather
        // than null.
        Tool(ToolType.Bandage, 700, new GameObject[0], null);
        Hidden(Picture("Canvas/Tools/Bandage/Bandage").gameObject);
        Tool(ToolType.Cucumber, 800, new GameObject[0], null);
        Picture("Canvas/Tools/Cucumber/Plate");
        Hidden(Picture("Canvas/Tools/Cucumber/CucumberSlice1").gameObject);
        Hidden(Picture("Canvas/Tools/Cucumber/CucumberSlice2").gameObject);
        Tool(ToolType.PimplePopper, 900, new GameObject[0], null);
        Tool(ToolType.Tweezers, 1000, new GameObject[0], null);
        Make("Canvas/Tools/Tweezers/TweezersHolder").AddComponent<Animator>();
        Make("Canvas/Tools/Tweezers/TweezersHolder/ParticlesHolder/FallingEyebrows").AddComponent<ParticleSystem>();
        Tool(ToolType.Steamer, 1100, new GameObject[0], null);
        Make("Canvas/Tools/Steamer/Steam").AddComponent<ParticleSystem>();

        // The assignment below replaces any event the component held, so the listener that turns
        // GoalDone on is its only listener at this point.
        var goal = Make("Canvas/DropTarget", 540, 800).AddComponent<TargetCondition_DragToPlace>();
        var done = Hidden(Make("Canvas/GoalDone"));
        goal.event_TargetDone = new UnityEngine.Events.UnityEvent();
        goal.event_TargetDone.AddListener(() => done.SetActive(true));
    }

    /// <summary>
    /// Each of the seven sprites is a Blank named by prefix and part, so SpaGirl("Girl1") gives
    /// Girl1Torso, Girl1Face and so on.
    /// </summary>
    static SpaGirl SpaGirl(string name) => new SpaGirl
    {
        torso = Blank(name + "Torso"), face = Blank(name + "Face"), neck = Blank(name + "Neck"), nose = Blank(name + "Nose"),
        eyebrow = Blank(name + "Eyebrow"), eye = Blank(name + "Eye"), mouth = Blank(name + "Mouth")
    };

    Tool Tool(ToolType type, float x, GameObject[] targets, Texture2D pattern)
    {
        // The path uses the enum's name, e.g. Canvas/Tools/Shower, which is the prefix the
        // children made after a Tool call, such as ShowerHead/Water, share.
        var tool = Picture("Canvas/Tools/" + type, x, 100).gameObject.AddComponent<Tool>();
        tool.type = type;
        tool.AMPTargets = targets;
        tool.AMPTexture = pattern;
        return tool;
    }

    /// <summary>The legs' shape: the middle half of the texture's width, full height.</summary>
    static Texture2D TanningMask()
    {
        var mask = Filled("TanningMask", 64, Color.clear);
        // Columns 16 to 47 of all 64 rows turn white: 32 of 64 columns, leaving 16 clear on either
        // side.
        for (int y = 0; y < 64; y++)
            for (int x = 16; x < 48; x++) mask.SetPixel(x, y, Color.white);
        // Apply pushes the SetPixel changes into the texture before it is handed to the cream
        // Tool.
        mask.Apply();
        return mask;
    }
}
