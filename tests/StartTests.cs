/*
 * Each test starts a scene, drives it with text commands through Do (wait, key, click, call), and
 * checks the resulting scene name, UI state, audio sources, logged output and PlayerPrefs. Restart
 * reloads a scene, so a test can show that saved state survives.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Intro, back key on the map, unlock by lock button, sounds.
public class StartTests : PlayerTest
{
    [Fact]
    public void IntroFillsTheBarThenLoadsSplash()
    {
        Start("Intro");
        Do("wait 0.3");
        // After 0.3 seconds the loading bar should be filled to about a tenth, within 0.09 to
        // 0.11.
        Assert.InRange(At<Image>("Canvas/LoadingBar").fillAmount, 0.09f, 0.11f);
        Do("wait 2.5");
        // At 2.8 seconds the scene is still Intro and at 3.3 seconds it is Splash, so the switch
        // falls between those two times.
        Assert.Equal("Intro", Scene);
        Do("wait 0.5");
        Assert.Equal("Splash", Scene);
    }

    [Fact]
    public void EscapeOnTheMapGoesHome()
    {
        Start("MapScene");
        Do("key escape");
        Assert.Equal("HomeScene", Scene);
    }

    [Fact]
    public void LockButtonAsksForAnAdThenUnlocksForGood()
    {
        Start("MapScene");
        // While the castle is locked, its image takes no clicks; only the Lock child responds.
        Assert.False(At<Image>("Canvas/Map/Castle").raycastTarget);
        Do("click Canvas/Map/Castle/Lock");
        Assert.Contains("ad: ShowAd Reward 1", Output);
        // The lock stays visible right after the reward ad is asked for and is hidden only after
        // half a second.
        Assert.True(At("Canvas/Map/Castle/Lock").activeSelf);
        Do("wait 0.5");
        Assert.False(At("Canvas/Map/Castle/Lock").activeSelf);
        Assert.True(At<Image>("Canvas/Map/Castle").raycastTarget);

        // After the reload, PlayerPrefs key Castle holds 1 and the lock stays hidden, so the
        // unlock persists.
        Restart("MapScene");
        Assert.Equal(1, PlayerPrefs.GetInt("Castle"));
        Assert.False(At("Canvas/Map/Castle/Lock").activeSelf);
    }

    static AudioSource Source(string name) => At<AudioSource>("SoundManager/" + name);

    [Fact]
    public void SoundsPlayStopAndToggle()
    {
        Start("MapScene");
        Do("call SoundManager PlaySound shower");
        Assert.True(Source("showerSound").isPlaying);
        // An unknown key plays defaultSound instead.
        Do("call SoundManager StopSound shower", "call SoundManager PlaySound nosuchkey");
        Assert.False(Source("showerSound").isPlaying);
        Assert.True(Source("defaultSound").isPlaying);

        Do("call SoundManager PlaySoundWithDelay steam 0.5");
        Assert.False(Source("steamSound").isPlaying);
        Do("wait 0.5");
        Assert.True(Source("steamSound").isPlaying);

        Do("call SoundManager ToogleSound");
        var sources = At("SoundManager").ChildSources();
        // Toggling sound off mutes and stops every child source, saves SoundOn as 0 and keeps
        // later PlaySound calls silent.
        Assert.All(sources, s => Assert.True(s.mute && !s.isPlaying));
        Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
        Do("call SoundManager PlaySound shower");
        Assert.False(Source("showerSound").isPlaying);

        Do("call SoundManager ToogleSound");
        Assert.All(sources, s => Assert.False(s.mute));
        // Toggling back on unmutes the sources and restarts idleSound.
        Assert.True(Source("idleSound").isPlaying);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));

        Do("call SoundManager Mute all");
        Assert.All(sources, s => Assert.True(s.mute));
        Do("call SoundManager Unmute all");
        Assert.All(sources, s => Assert.False(s.mute));
    }

    [Fact]
    public void AShoutPlaysOnlyOnEverySixthCallSharedWithTheGroom()
    {
        Start("MapScene");
        Do("call SoundManager PlaySound shout", "call SoundManager PlaySound shoutGroom", "call SoundManager PlaySound shout",
            "call SoundManager PlaySound shout", "call SoundManager PlaySound shout");
        // Five calls, mixing shout and shoutGroom, play nothing, so both keys feed one shared
        // count.
        Assert.False(Source("shoutVoice").isPlaying);
        Do("call SoundManager PlaySound shoutGroom");
        Assert.True(Source("shoutVoice").isPlaying);
        // The sixth call was shoutGroom, so the clip played is a groom shout.
        Assert.StartsWith("groomShout", Source("shoutVoice").clip.name);
    }

    [Fact]
    public void TheSavedSoundSettingIsReadAtStart()
    {
        Start("MapScene");
        Do("call SoundManager ToogleSound");
        Restart("MapScene");
        // The saved SoundOn value of 0 is read back into soundOn on reload.
        Assert.Equal(0, SoundManager.soundOn);
        Assert.All(At("SoundManager").ChildSources(), s => Assert.True(s.mute));
        Assert.False(Source("idleSound").isPlaying);
    }
}

static class SoundSources
{
    /// <summary>
    /// Sources come back in child order, and a child without an AudioSource gives a null entry.
    /// </summary>
    public static AudioSource[] ChildSources(this GameObject go) =>
        Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).GetComponent<AudioSource>()).ToArray();
}
