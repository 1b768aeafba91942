/*
 * Drives the make-up salon. Opening a category fills the properties scroll, a choice sets a colour
 * or texture, and PaintTools objects are attached to head parts and painted with press, move and
 * release. Pink and Green are the colours the lip stroke and the first eye-colour choice must
 * give. The last test follows the make-up as PNG files into later scenes and checks their removal
 * on the way home.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Make-up choices and painting, make-up kept between scenes.
public class MakeUpTests : PlayerTest
{
    const string Head = "Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head";
    const string Lips = Head + "/MouthHolder/MouthClosedHappyLipStick";
    const string Content = "Canvas/InterfaceHolder/ItemProperties/ItemPropertiesScroll/Content";
    const string BrideHead = "Canvas/MainMenu/AnimationHolder/PrincessFinalDressUp/AnimationHolder/Legs/Body/Neck/Head";
    static readonly Color Pink = new Color(1, 0.5f, 0.7f, 1), Green = new Color(0.2f, 0.7f, 0.3f, 1);

    /// <summary>
    /// Texture casts the RawImage texture to Texture2D for pixel reads. EyeBall samples pixel (1,
    /// 1) of the eyeball sprite for the given head and side.
    /// </summary>
    static Texture2D Texture(string path) => (Texture2D)At<RawImage>(path).texture;
    static Color EyeBall(string head, string side) =>
        At<Image>($"{head}/EyesHolder/EyeHolder{side}/EyeOpen{side}/EyeOutline{side}/EyeBall").sprite.texture.GetPixel(1, 1);

    /// <summary>
    /// Takes the first lipstick choice, attaches the lipstick effect to the lips, loads its
    /// texture, paints a stroke from (540, 1000) to (545, 1000) and turns drawing off. Callers then
    /// sample pixel (32, 32).
    /// </summary>
    void PaintPinkLips()
    {
        Do("call MakeUpSalonGameManager OpenLipstickCategory", $"click {Content}/#1/#0",
            "call Canvas/PaintTools/Lipstick Effect_AttachTargetAmp " + Lips,
            "call Canvas/PaintTools/Lipstick TakeLipstickTextureFromMakeUpSalonManager",
            "call Canvas/PaintTools/Lipstick Effect_EnableDrawing", "press 540 1000", "move 545 1000", "release",
            "call Canvas/PaintTools/Lipstick Effect_DisableDraw");
    }

    [Fact]
    public void ChoicesFillTheScrollAndSetWhatIsPainted()
    {
        Start("MakeUpSalon");
        Assert.Equal("Girl1Torso", At<Image>("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Body1").sprite.name);

        // One eye-colour choice recolours both eyeballs, and opening the category plays the
        // scroll's Open state.
        Do("call MakeUpSalonGameManager OpenEyeColorCategory", $"click {Content}/#1/#0");
        Assert.Equal(3, At(Content).transform.childCount);
        Assert.Equal("MakeUpItemPropertiesOpen", At<Animator>("Canvas/InterfaceHolder/ItemProperties").state);
        Assert.Equal(Green, EyeBall(Head, "Left"));
        Assert.Equal(Green, EyeBall(Head, "Right"));
        // With the scroll open this call gives ShowForAMoment; after the lip painting below, the
        // same call gives Idle.
        Do("call MakeUpSalonGameManager OpenMakeUpPropertiesScroll");
        Assert.Equal("MakeUpItemPropertiesShowForAMoment", At<Animator>("Canvas/InterfaceHolder/ItemProperties").state);

        // The Eyebrow tool's argument picks the texture: 2 gives BrowType2Light and 4 gives
        // BrowType4Dark.
        Do("call MakeUpSalonGameManager OpenEyebrowType2Category", $"click {Content}/#1/#0",
            "call Canvas/PaintTools/Eyebrow TakeEyeBrowTextureFromMakeUpManager 2");
        Assert.Equal(2, At(Content).transform.childCount);
        Assert.Equal("BrowType2Light", At<PaintEffects>("Canvas/PaintTools/Eyebrow").texture.name);
        Do("call Canvas/PaintTools/Eyebrow TakeEyeBrowTextureFromMakeUpManager 4");
        Assert.Equal("BrowType4Dark", At<PaintEffects>("Canvas/PaintTools/Eyebrow").texture.name);

        // Both brows start from the girl's one texture; each paints apart from it and the other.
        var brow = At<MakeUpSalonGameManager>("MakeUpSalonGameManager").data.characters[0].eyebrow.GetPixel(32, 32);
        // The press at (460, 1300) lands on the left brow only.
        Do("call Canvas/PaintTools/Eyebrow Effect_AttachTargetAmp " + Head + "/EyeBrowLeft", "call Canvas/PaintTools/Eyebrow Effect_EnableDrawing",
            "press 460 1300", "release", "call Canvas/PaintTools/Eyebrow Effect_DisableDraw");
        Assert.NotEqual(brow, Texture(Head + "/EyeBrowLeft").GetPixel(32, 32));
        Assert.Equal(brow, Texture(Head + "/EyeBrowRight").GetPixel(32, 32));
        Assert.Equal(brow, At<MakeUpSalonGameManager>("MakeUpSalonGameManager").data.characters[0].eyebrow.GetPixel(32, 32));

        PaintPinkLips();
        Assert.Equal(Pink, Texture(Lips).GetPixel(32, 32));
        // Turning drawing off also disables the lips' mesh collider.
        Assert.False(At<AdvancedMobilePaint.AdvancedMobilePaint>(Lips).drawEnabled);
        Assert.False(At<MeshCollider>(Lips).enabled);
        Do("call MakeUpSalonGameManager OpenMakeUpPropertiesScroll");
        Assert.Equal("MakeUpItemPropertiesIdle", At<Animator>("Canvas/InterfaceHolder/ItemProperties").state);
    }

    [Fact]
    public void EyeShadowTintKeepsTheTexturesAlphaTimesTheColours()
    {
        Start("MakeUpSalon");
        // At pixel (3, 3) the alpha is the product 0.8 × 0.5 = 0.4, and a texel whose alpha is 0
        // stays at 0.
        Do("call Canvas/PaintTools/EyeShadow TakeEyeShadowTextureFromMakeUpSalonGameManager");
        var shadow = At<PaintEffects>("Canvas/PaintTools/EyeShadow").texture;
        Assert.Equal(new Color(0.5f, 0.2f, 0.6f, 0.8f * 0.5f), shadow.GetPixel(3, 3));
        Assert.Equal(0, shadow.GetPixel(3, 0).a);

        // After the first eye-shadow choice, the tint takes the chosen colour with alpha 0.8.
        Do("call MakeUpSalonGameManager OpenEyeShadowsCategory", $"click {Content}/#1/#0", $"click {Content}/#1/#0",
            "call Canvas/PaintTools/EyeShadow TakeEyeShadowTextureFromMakeUpSalonGameManager");
        Assert.Equal(new Color(0.9f, 0.7f, 0.2f, 0.8f), At<PaintEffects>("Canvas/PaintTools/EyeShadow").texture.GetPixel(3, 3));
    }

    [Fact]
    public void PaintEffectsFollowAnAlternativeRayAndShuffleBlockingTargets()
    {
        Start("MakeUpSalon");
        const string left = Head + "/EyeBrowLeft", right = Head + "/EyeBrowRight";
        // Blush is set to draw the eyeball sprite at brush size 40. It is attached twice to the
        // lips, given Brush as its ray source, and pressed at (0, 0).
        Do("call Canvas/PaintTools/Blush Effect_SetSpriteToDraw Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft/EyeBall",
            "call Canvas/PaintTools/Blush Effect_SetBrushSize 40",
            "call Canvas/PaintTools/Blush Effect_AttachTargetAmp " + Lips, "call Canvas/PaintTools/Blush Effect_AttachTargetAmp " + Lips,
            "call Canvas/PaintTools/Blush Effect_SetAlternativeRaySource Canvas/PaintTools/Brush",
            "call Canvas/PaintTools/Blush Effect_EnableDrawing", "press 0 0", "release");
        var effects = At<PaintEffects>("Canvas/PaintTools/Blush");
        // The double attach leaves a single target. Although (0, 0) is away from the lips, their
        // pixel matches the drawn texture, so the ray came from Brush.
        Assert.Equal(128, effects.texture.width);
        Assert.Single(effects.targetAMPs);
        Assert.True(At<AdvancedMobilePaint.AdvancedMobilePaint>(Lips).useAlternativeRay);
        Assert.Equal(effects.texture.GetPixel(5, 5), Texture(Lips).GetPixel(32, 32));

        // With two blocking targets, the colliders are switched in turn; six samples 0.01 s apart
        // must catch one on while the other is off.
        Do("call Canvas/PaintTools/Eyebrow Effect_AttachTargetAmp " + left, "call Canvas/PaintTools/Eyebrow Effect_AttachTargetAmp " + right,
            "call Canvas/PaintTools/Eyebrow Effect_EnableDrawOnMultipleBlockingAMPs");
        bool seenOnlyOne = false;
        for (int i = 0; i < 6; i++)
        {
            Do("wait 0.01");
            seenOnlyOne |= At<MeshCollider>(left).enabled != At<MeshCollider>(right).enabled;
        }
        Assert.True(seenOnlyOne);
        // A target attached while the shuffle runs joins it.
        bool lips = At<MeshCollider>(Lips).enabled;
        Do("call Canvas/PaintTools/Eyebrow Effect_AttachTargetAmp " + Lips, "wait 0.03");
        Assert.NotEqual(lips, At<MeshCollider>(Lips).enabled);
        // Disabling drawing stops the shuffle: after 0.1 s both brow colliders are off and drawing
        // is disabled.
        Do("call Canvas/PaintTools/Eyebrow Effect_DisableDraw", "wait 0.1");
        Assert.False(At<MeshCollider>(left).enabled || At<MeshCollider>(right).enabled);
        Assert.False(At<AdvancedMobilePaint.AdvancedMobilePaint>(left).drawEnabled);
    }

    [Fact]
    public void MakeUpIsSavedForTheBrideAndCeremonyAndDeletedGoingHome()
    {
        Start("MakeUpSalon");
        PaintPinkLips();
        // Leaving for BrideDressUp leaves 13 PNG files in the data folder, which the bride then
        // shows. Near allows for the 8-bit rounding of the saved colours.
        Do("call MakeUpSalonGameManager OpenEyeColorCategory", $"click {Content}/#1/#0", "call MakeUpSalonGameManager LoadNextLevel", "wait 1.1");
        Assert.Equal("BrideDressUp", Scene);
        Assert.Equal(13, Directory.GetFiles(folder, "*.png").Length);
        Near(Pink, Texture(BrideHead + "/MouthHolder/MouthClosedHappyLipStick").GetPixel(32, 32));
        Near(Green, EyeBall(BrideHead, "Right"));

        // The ceremony shows the same saved make-up.
        Start("WeddingCeremony");
        Near(Pink, Texture(BrideHead + "/MouthHolder/MouthClosedHappyLipStick").GetPixel(32, 32));
        Near(Green, EyeBall(BrideHead, "Left"));

        Start("MakeUpSalon");
        Near(Green, EyeBall(Head, "Left"));
        // ReturnToHome deletes every PNG in the folder, while ReturnToMap from a fresh salon
        // writes all 13 again.
        Do("call MakeUpSalonGameManager ReturnToHome", "wait 1.1");
        Assert.Equal("HomeScene", Scene);
        Assert.Empty(Directory.GetFiles(folder, "*.png"));

        Start("MakeUpSalon");
        Do("call MakeUpSalonGameManager ReturnToMap", "wait 1.1");
        Assert.Equal("MapScene", Scene);
        Assert.Equal(13, Directory.GetFiles(folder, "*.png").Length);
    }
}
