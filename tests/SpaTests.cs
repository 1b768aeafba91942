/*
 * Drives the spa salon by dragging, holding and touching tools under Canvas/Tools. Checks the
 * painted targets, particles, sounds, animator triggers and colliders the tools change. Painting
 * tools act on the soap, tanning and eye-circle targets while dragged, and are reset on release or
 * pause. Object tools act on the brow hairs and pimples they touch. Navigation and the
 * drag-to-place goal come last.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Spa start, painting tools, object tools, navigation, drag-to-place goal.
public class SpaTests : PlayerTest
{
    const string Head = "Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/Head";
    const string Soap = Head + "/SoapTarget", Tanning = "Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/TanningTarget";
    const string EyeOpen = Head + "/EyesHolder/EyeHolderLeft/EyeOpenLeft";

    /// <summary>
    /// Returns Player.Painted's integer for the target's texture. The tests compare it only with
    /// zero and with earlier readings.
    /// </summary>
    static int Painted(string path) => Player.Painted((Texture2D)At<RawImage>(path).texture);

    [Fact]
    public void ShowsTheSelectedGirlAndBlinks()
    {
        // SelectedGirl 1 shows the Girl2 sprites; LoadGirl 0 then switches to the first girl.
        PlayerPrefs.SetInt("SelectedGirl", 1);
        PlayerPrefs.Save();
        Start("SpaSalon");
        Assert.Equal("Girl2Torso", At<Image>("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Body1").sprite.name);
        Assert.Equal("Girl2Eye", At<Image>(EyeOpen + "/EyeOutlineLeft").sprite.name);
        Assert.True(At(Tanning).activeSelf);

        Do("call SpaSalonGameManager LoadGirl 0");
        Assert.Equal("Girl1Face", At<Image>(Head).sprite.name);

        // The eye is still open 2.45 s after Start and closed 0.1 s later, with the right closed
        // eye shown, then open again within 0.5 s.
        Do("wait 2.45");
        Assert.True(At(EyeOpen).activeSelf);
        Do("wait 0.1");
        Assert.False(At(EyeOpen).activeSelf);
        Assert.True(At(Head + "/EyesHolder/EyeHolderRight/EyeClosedRight").activeSelf);
        Do("wait 0.5");
        Assert.True(At(EyeOpen).activeSelf);
    }

    [Fact]
    public void EyesStayClosedWhileBlinkingIsOff()
    {
        Start("SpaSalon");
        // The 3.5 s wait spans the blink seen above, yet the eyes stay closed; enabling opens them
        // at once.
        Do("call SpaSalonGameManager DisableBlinkingAndCloseEyes", "wait 3.5");
        Assert.False(At(EyeOpen).activeSelf);
        Do("call SpaSalonGameManager EnableBlinkingAndOpenEyes");
        Assert.True(At(EyeOpen).activeSelf);
    }

    [Fact]
    public void EachPaintingToolPaintsItsTarget()
    {
        Start("SpaSalon");
        // The sponge soaps along its drag. The towel at one point removes some soap but not all,
        // so the reading lands between 1 and soaped − 1.
        Do("drag Canvas/Tools/Sponge 540 1200 580 1200");
        int soaped = Painted(Soap);
        Assert.True(soaped > 0);
        Do("drag Canvas/Tools/Towel 540 1200");
        Assert.InRange(Painted(Soap), 1, soaped - 1);
        // The mask sets the soap texture's pixel (64, 0) to the mask colour, and the shower clears
        // it to transparent.
        Do("drag Canvas/Tools/FaceMask 540 1000");
        Assert.Equal(new Color(0.6f, 0.8f, 0.5f, 1), ((Texture2D)At<RawImage>(Soap).texture).GetPixel(64, 0));
        Do("drag Canvas/Tools/Shower 540 1000");
        Assert.Equal(Color.clear, ((Texture2D)At<RawImage>(Soap).texture).GetPixel(64, 0));
        Do("drag Canvas/Tools/EyeCircleRemover 460 1250 620 1250");
        Assert.True(Painted(Head + "/EyesHolder/EyeHolderLeft/EyeCircleLeft") > 0);
        Assert.True(Painted(Head + "/EyesHolder/EyeHolderRight/EyeCircleRight") > 0);

        // Cream dragged from x 540 to 420 tans the legs' pixel (64, 64) and leaves pixel (20, 64)
        // clear.
        Do("drag Canvas/Tools/TanningCream 540 500 420 500");
        var legs = (Texture2D)At<RawImage>(Tanning).texture;
        Assert.Equal(new Color(0.8f, 0.55f, 0.35f, 1), legs.GetPixel(64, 64));
        Assert.Equal(Color.clear, legs.GetPixel(20, 64));
    }

    [Fact]
    public void PaintingToolsHaveTheirSideEffectsAndGoHome()
    {
        Start("SpaSalon");
        // Holding the shower starts water and sound, hides the left cucumber, enables the soap
        // collider but not the tanning one, closes the eyes and hides the tutorial. Releasing
        // stops water and sound, drops the alternative ray and reopens the eyes.
        Do("hold Canvas/Tools/Shower 540 1000");
        Assert.True(At<ParticleSystem>("Canvas/Tools/Shower/ShowerHead/Water").isPlaying);
        Assert.True(At<AudioSource>("SoundManager/showerSound").isPlaying);
        Assert.False(At("Canvas/GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/CucumberLeft").activeSelf);
        Assert.True(At<MeshCollider>(Soap).enabled);
        Assert.False(At<MeshCollider>(Tanning).enabled);
        Assert.False(At(EyeOpen).activeSelf);
        Assert.False(At("Canvas/Tutorial").activeSelf);
        Do("move 560 1000", "release");
        Assert.False(At<ParticleSystem>("Canvas/Tools/Shower/ShowerHead/Water").isPlaying);
        Assert.False(At<AudioSource>("SoundManager/showerSound").isPlaying);
        Assert.False(At<AdvancedMobilePaint.AdvancedMobilePaint>(Soap).useAlternativeRay);
        Assert.True(At(EyeOpen).activeSelf);

        // The mask overlay shows only while held, and release plays the natural-mask voice.
        Do("hold Canvas/Tools/FaceMask 540 1000");
        Assert.True(At("Canvas/Tools/FaceMask/MaskOverlay").activeSelf);
        Do("release");
        Assert.False(At("Canvas/Tools/FaceMask/MaskOverlay").activeSelf);
        Assert.True(At<AudioSource>("SoundManager/naturalMaskVoice").isPlaying);

        // Holding tilts the cream base to 215° on z and disables the soap collider, and release
        // sets it back to 0. Precision 3 compares to three decimals.
        Do("hold Canvas/Tools/TanningCream 540 500");
        Assert.Equal(215, At("Canvas/Tools/TanningCream/TanningCream/CreamBase").transform.localEulerAngles.z, 3);
        Assert.False(At<MeshCollider>(Soap).enabled);
        Do("release");
        Assert.Equal(0, At("Canvas/Tools/TanningCream/TanningCream/CreamBase").transform.localEulerAngles.z, 3);

        // After a drag, the sponge returns to anchored position (100, 100) with no Canvas
        // component on it.
        Do("drag Canvas/Tools/Sponge 540 1200 700 1300");
        Assert.Equal(new Vector2(100, 100), ((RectTransform)At("Canvas/Tools/Sponge").transform).anchoredPosition);
        Assert.Null(At<Canvas>("Canvas/Tools/Sponge"));
    }

    [Fact]
    public void TweezersPimplePopperAndSteamerWorkOnTouch()
    {
        Start("SpaSalon");
        // Tweezers on a brow hair hide it, fire Action, and start the falling-hair particles and
        // scissors sound. Untouch stops the particles.
        Do("touch Canvas/Tools/Tweezers " + Head + "/FuzzyBrowHolder/BrowHair1");
        Assert.False(At(Head + "/FuzzyBrowHolder/BrowHair1").activeSelf);
        Assert.Contains("Action", At<Animator>("Canvas/Tools/Tweezers/TweezersHolder").triggers);
        Assert.True(At<ParticleSystem>("Canvas/Tools/Tweezers/TweezersHolder/ParticlesHolder/FallingEyebrows").isPlaying);
        Assert.True(At<AudioSource>("SoundManager/scissorsSound").isPlaying);
        Do("untouch Canvas/Tools/Tweezers " + Head + "/FuzzyBrowHolder/BrowHair1");
        Assert.False(At<ParticleSystem>("Canvas/Tools/Tweezers/TweezersHolder/ParticlesHolder/FallingEyebrows").isPlaying);

        // Tweezers leave a pimple in place, and a drag to (300, 300) ends with Stop as the last
        // trigger.
        Do("touch Canvas/Tools/Tweezers " + Head + "/PimplesTarget/Pimple1");
        Assert.True(At(Head + "/PimplesTarget/Pimple1").activeSelf);

        Do("drag Canvas/Tools/Tweezers 300 300");
        Assert.Equal("Stop", At<Animator>("Canvas/Tools/Tweezers/TweezersHolder").triggers[^1]);

        // The steamer marks a touched pimple as steamed without removing it; the popper's touch
        // and drag then hide it and play the wow voice.
        Do("hold Canvas/Tools/Steamer 540 1200");
        Assert.True(At<ParticleSystem>("Canvas/Tools/Steamer/Steam").isPlaying);
        Assert.True(At<AudioSource>("SoundManager/steamSound").isPlaying);
        Do("touch Canvas/Tools/Steamer " + Head + "/PimplesTarget/Pimple1");
        Do("release");
        Assert.False(At<ParticleSystem>("Canvas/Tools/Steamer/Steam").isPlaying);
        Assert.False(At<AudioSource>("SoundManager/steamSound").isPlaying);
        Assert.True(At(Head + "/PimplesTarget/Pimple1/Steamed").activeSelf);
        Assert.True(At(Head + "/PimplesTarget/Pimple1").activeSelf);

        Do("touch Canvas/Tools/PimplePopper " + Head + "/PimplesTarget/Pimple1", "drag Canvas/Tools/PimplePopper 500 1200");
        Assert.False(At(Head + "/PimplesTarget/Pimple1").activeSelf);
        Assert.True(At<AudioSource>("SoundManager/wowNoMoreVoice").isPlaying);
    }

    [Fact]
    public void BandageAndCucumbersShowOnlyWhileDragged()
    {
        Start("SpaSalon");
        // The bandage and each cucumber slice show only while held, and a second cucumber hold
        // shows the second slice.
        Do("hold Canvas/Tools/Bandage 700 100 500 1000");
        Assert.True(At("Canvas/Tools/Bandage/Bandage").activeSelf);
        Do("release");
        Assert.False(At("Canvas/Tools/Bandage/Bandage").activeSelf);

        Do("hold Canvas/Tools/Cucumber 700 300");
        Assert.True(At("Canvas/Tools/Cucumber/CucumberSlice1").activeSelf);
        Do("hold Canvas/Tools/Cucumber 700 300");
        Assert.True(At("Canvas/Tools/Cucumber/CucumberSlice2").activeSelf);
        Do("release");
        Assert.False(At("Canvas/Tools/Cucumber/CucumberSlice2").activeSelf);
    }

    [Fact]
    public void PauseMidDragStopsPaintingAndSendsTheToolHome()
    {
        Start("SpaSalon");
        // Pausing mid-drag freezes the reading, disables drawing and returns the sponge to (100,
        // 100) even as the pointer moves on.
        Do("hold Canvas/Tools/Sponge 100 100 540 1200", "pause");
        int painted = Painted(Soap);
        Do("move 580 1200", "wait 0.1");
        Assert.Equal(painted, Painted(Soap));
        Assert.False(At<AdvancedMobilePaint.AdvancedMobilePaint>(Soap).drawEnabled);
        Assert.Equal(new Vector2(100, 100), ((RectTransform)At("Canvas/Tools/Sponge").transform).anchoredPosition);
        Do("release");

        // The pause ends each type's drag too, once, whether or not the end of the drag follows.
        Do("hold Canvas/Tools/Shower 540 1000", "pause");
        Assert.False(At<ParticleSystem>("Canvas/Tools/Shower/ShowerHead/Water").isPlaying);
        Assert.False(At<AdvancedMobilePaint.AdvancedMobilePaint>(Soap).useAlternativeRay);
        Do("hold Canvas/Tools/TanningCream 540 500", "pause", "hold Canvas/Tools/TanningCream 540 500", "pause", "release");
        Assert.Equal(0, At("Canvas/Tools/TanningCream/TanningCream/CreamBase").transform.localEulerAngles.z, 3);
        Do("hold Canvas/Tools/Bandage 700 100 500 1000", "pause", "release");
        Assert.False(At("Canvas/Tools/Bandage/Bandage").activeSelf);
    }

    [Fact]
    public void NavigationLoadsTheNextScenes()
    {
        Start("SpaSalon");
        // The scene changes between 0.6 s, while the transition still plays, and 0.8 s.
        Do("call SpaSalonGameManager LoadNextLevel", "wait 0.6");
        Assert.Equal("Transition", At<Animator>("Canvas/Transition").state);
        Assert.Equal("SpaSalon", Scene);
        Do("wait 0.2");
        Assert.Equal("MakeUpSalon", Scene);

        Start("SpaSalon");
        // BackToHome also stores this exact ShowCrossInterstitial value.
        Do("call SpaSalonGameManager BackToHome", "wait 0.8");
        Assert.Equal("HomeScene", Scene);
        Assert.Equal("DAAA", PlayerPrefs.GetString("ShowCrossInterstitial"));

        Start("SpaSalon");
        // The first escape neither opens the offerwall nor leaves the scene within 1 s; the second
        // goes to the map.
        Do("key escape");
        Assert.False(At("CanvasPromotion/CrossPromotionOfferwall").activeSelf);
        Do("wait 1");
        Assert.Equal("SpaSalon", Scene);
        Do("key escape", "wait 0.8");
        Assert.Equal("MapScene", Scene);
    }

    [Fact]
    public void DragToPlaceGoalRaisesItsEventAndLogs()
    {
        Start("SpaSalon");
        // The goal is set to fire on trigger enter. Calling TargetCondition directly shows
        // GoalDone, and the effect calls are checked by their log lines.
        Assert.Equal(EEffectTriggerEnum.OnTriggerEnter, At<TargetCondition_DragToPlace>("Canvas/DropTarget").effectTriggerEnum);
        Do("call Canvas/DropTarget TargetCondition");
        Assert.True(At("Canvas/GoalDone").activeSelf);
        Do("call Canvas/DropTarget TargetEffects_Start", "call Canvas/DropTarget TargetEffects_Stop");
        Assert.Contains("log: TargetEffects_Start", Output);
        Assert.Contains("log: TargetEffects_Stop", Output);
    }
}
