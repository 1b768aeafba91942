/*
 * Plays and stops named sound effects and voice lines by mapping string keys to AudioSource fields
 * assigned in the scene, and keeps one persistent instance that other code reaches through the
 * static Instance property. A second instance destroys its own GameObject in Awake, while the
 * first survives scene loads through DontDestroyOnLoad in Start. The static soundOn and musicOn
 * flags are loaded from PlayerPrefs in Start, gate PlaySound and StopSound, and are flipped by
 * ToogleSound, which also stops and mutes or unmutes the AudioSource on each direct child. Shout
 * keys play a random clip from a list only on some requests, counted by a shared counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Audio Manager class - play sounds, control the music
/// </summary>
public class SoundManager : MonoBehaviour
{
    #region Music and Sounds

    public AudioSource defaultSound;
    public AudioSource buttonClick;
    public AudioSource idleSound;

    public AudioSource chooseYourSalonVoice;
    public AudioSource beautySalonVoice;
    public AudioSource facialPaintVoice;
    public AudioSource dressUpSalonVoice;
    public AudioSource pickYourGirlVoice;
    public AudioSource makeMyFaceVoice;

    public AudioSource itemsSwipeSound;
    public AudioSource itemsPickSound;

    public AudioSource showerSound;
    public AudioSource naturalMaskVoice;
    public AudioSource steamSound;
    public AudioSource wowNoMoreVoice;
    public AudioSource ouchINeededVoice;
    public AudioSource coolBrowsVoice;
    public AudioSource scissorsSound;

    public AudioSource shoutVoice;
    public AudioSource helpme;
    public AudioSource stylishCombination;
    public AudioSource showMeBride;
    public AudioSource applause;
    public AudioSource thanksForComing;
    public AudioSource seasideWedding;
    public AudioSource weddingCeremony;

    /// <summary>
    /// Both lists feed shoutVoice through PlayRandomShout and PlayRandomShoutGroom; an empty list
    /// makes Random.Range return 0, and indexing it then throws.
    /// </summary>
    public List<AudioClip> shouts;
    public List<AudioClip> groomShouts;
    /// <summary>
    /// The counter starts at 1 and is incremented before the comparison, so with 7 a shout plays on
    /// the 6th request and then every 6th after each reset to 1; a value of 1 or less is never
    /// matched and shouts never play.
    /// </summary>
    public int shoutInterval = 7;
    /// <summary>
    /// Shared by "shout" and "shoutGroom", so requests of both kinds advance the same count.
    /// </summary>
    private int shoutCouter = 1;

    #endregion

    /// <summary>
    /// 1 means on and any other value off; only soundOn gates PlaySound and StopSound, while
    /// musicOn is loaded in Start and set in ToogleSound.
    /// </summary>
    public static int musicOn = 1;
    public static int soundOn = 1;

    public static bool forceTurnOff = false;

    #region Singleton
    private static SoundManager instance;
    /// <summary>
    /// Lazily looks up a SoundManager in the loaded scenes on first access and caches it; returns
    /// null if none exists.
    /// </summary>
    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(SoundManager)) as SoundManager;
            }
            return instance;
        }
    }

    /// <summary>
    /// After a scene reload, Instance still returns the kept object, so the new copy removes its
    /// whole GameObject, child audio sources included.
    /// </summary>
    void Awake()
    {
        if (this != Instance)
            Destroy(this.gameObject);
    }
    #endregion

    /// <summary>
    /// Waits in scaled time and checks soundOn only when the delay ends, so toggling sound off
    /// during the wait cancels the play.
    /// </summary>
    public System.Collections.IEnumerator PlaySoundWithDelayCoro(string audioName, float delay)
    {
        yield return new WaitForSeconds(delay);
        PlaySound(audioName);
    }

    /// <summary>
    /// The coroutine belongs to this component, so disabling or destroying the manager drops
    /// pending delayed sounds.
    /// </summary>
    public void PlaySoundWithDelay(string audioName, float delay)
    {
        StartCoroutine(PlaySoundWithDelayCoro(audioName, delay));
    }

    /// <summary>
    /// Play music or sounds
    /// </summary>
    /// <param name="audioName">Key of the sound to play</param>
    public void PlaySound(string audioName)
    {
        // While sound is off every key, unknown ones included, is ignored, and the shout counter
        // does not advance.
        if (SoundManager.soundOn == 1)
        {
            switch (audioName)
            {
                case "button":
                    buttonClick.Play();
                    break;
                case "idle":
                    idleSound.Play();
                    break;
                case "choose":
                    chooseYourSalonVoice.Play();
                    break;
                case "beauty":
                    beautySalonVoice.Play();
                    break;
                case "dress":
                    dressUpSalonVoice.Play();
                    break;
                case "pick":
                    pickYourGirlVoice.Play();
                    break;
                case "make":
                    makeMyFaceVoice.Play();
                    break;
                case "swipe":
                    itemsSwipeSound.Play();
                    break;
                case "interact":
                    itemsPickSound.Play();
                    break;

                case "shower":
                    showerSound.Play();
                    break;
                case "natural":
                    naturalMaskVoice.Play();
                    break;
                case "steam":
                    steamSound.Play();
                    break;
                case "pimples":
                    wowNoMoreVoice.Play();
                    break;
                case "ouch!":
                    ouchINeededVoice.Play();
                    break;
                case "brows!":
                    coolBrowsVoice.Play();
                    break;
                case "scissors":
                    scissorsSound.Play();
                    break;
                case "help":
                    helpme.Play();
                    break;
                case "paint":
                    facialPaintVoice.Play();
                    break;
                case "showmebride":
                    showMeBride.Play();
                    break;
                case "stylish":
                    stylishCombination.Play();
                    break;
                case "applause":
                    applause.Play();
                    break;
                case "coming":
                    thanksForComing.Play();
                    break;
                case "seaside":
                    seasideWedding.Play();
                    break;
                case "ceremony":
                    weddingCeremony.Play();
                    break;

                // Example with shoutInterval 7: requests raise the counter 2, 3, 4, 5, 6, 7; the
                // sixth matches, plays a random shout and resets to 1.
                case "shout":
                    shoutCouter++;
                    if (shoutCouter == shoutInterval)
                    {
                        PlayRandomShout();
                        shoutCouter = 1;
                    }
                    break;

                case "shoutGroom":
                    shoutCouter++;
                    if (shoutCouter == shoutInterval)
                    {
                        PlayRandomShoutGroom();
                        shoutCouter = 1;
                    }
                    break;


                // Any key not listed, a null string included, plays defaultSound, so a misspelled
                // key still gives audible feedback.
                default:
                    defaultSound.Play();
                    break;
            }
        }
    }

    /// <summary>
    /// Stop music/sound
    /// </summary>
    /// <param name="audioName">Key of the sound to stop</param>
    public void StopSound(string audioName)
    {
        // Unlike PlaySound, keys without a case are ignored and there is no "shoutGroom" case.
        if (SoundManager.soundOn == 1)
        {
            switch (audioName)
            {
                case "button":
                    buttonClick.Stop();
                    break;
                case "idle":
                    idleSound.Stop();
                    break;
                case "choose":
                    chooseYourSalonVoice.Stop();
                    break;
                case "beauty":
                    beautySalonVoice.Stop();
                    break;
                case "dress":
                    dressUpSalonVoice.Stop();
                    break;
                case "pick":
                    pickYourGirlVoice.Stop();
                    break;
                case "make":
                    makeMyFaceVoice.Stop();
                    break;
                case "swipe":
                    itemsSwipeSound.Stop();
                    break;
                case "interact":
                    itemsPickSound.Stop();
                    break;

                case "shower":
                    showerSound.Stop();
                    break;
                case "natural":
                    naturalMaskVoice.Stop();
                    break;
                case "steam":
                    steamSound.Stop();
                    break;
                case "pimples":
                    wowNoMoreVoice.Stop();
                    break;
                case "ouch!":
                    ouchINeededVoice.Stop();
                    break;
                case "brows!":
                    coolBrowsVoice.Stop();
                    break;
                case "scissors":
                    scissorsSound.Stop();
                    break;
                case "help":
                    helpme.Stop();
                    break;
                case "paint":
                    facialPaintVoice.Stop();
                    break;

                case "showmebride":
                    showMeBride.Stop();
                    break;
                case "stylish":
                    stylishCombination.Stop();
                    break;
                case "applause":
                    applause.Stop();
                    break;
                case "coming":
                    thanksForComing.Stop();
                    break;
                case "seaside":
                    seasideWedding.Stop();
                    break;
                case "ceremony":
                    weddingCeremony.Stop();
                    break;

                // Stops whichever clip is on shoutVoice, so it also stops groom shouts.
                case "shout":
                    shoutVoice.Stop();
                    break;
            }
        }
    }

    /// <summary>
    /// DontDestroyOnLoad keeps this object across scene loads, which Unity supports only for root
    /// GameObjects.
    /// </summary>
    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        // SoundOn is written only by ToogleSound, so until the first toggle both flags keep their
        // default of 1.
        if (PlayerPrefs.HasKey("SoundOn"))
        {
            musicOn = PlayerPrefs.GetInt("MusicOn");
            soundOn = PlayerPrefs.GetInt("SoundOn");
        }

        // Keeps the device screen from dimming while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        if (SoundManager.soundOn == 1)
        {
            PlaySound("idle");
        } else {
            // Each direct child is assumed to carry an AudioSource; a child without one makes
            // GetComponent return null and the loop throw.
            for(int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).gameObject.GetComponent<AudioSource>().Stop();
                this.transform.GetChild(i).GetComponent<AudioSource>().mute = true;
            }
        }
    }

    /// <summary>
    /// The time argument is the volume step per frame, not a duration: volume 1 with step 0.1
    /// reaches 0 after 10 frames, then the source is stopped and its volume restored so a later
    /// Play starts at full level.
    /// </summary>
    IEnumerator FadeOut(AudioSource sound, float time)
    {
        float originalVolume = sound.volume;
        while (sound.volume != 0)
        {
            sound.volume = Mathf.MoveTowards(sound.volume, 0, time);
            yield return null;
        }
        sound.Stop();
        sound.volume = originalVolume;
    }

    /// <summary>
    /// Mutes every child source whatever the argument is, and leaves soundOn unchanged, so sounds
    /// keep playing silently and PlaySound still runs.
    /// </summary>
    public void Mute(string s)
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.GetComponent<AudioSource>().mute = true;
        }
    }

    /// <summary>
    /// Undoes Mute for all children whatever the argument is; it does not check soundOn.
    /// </summary>
    public void Unmute(string s)
    {
        for (int i = 0; i < this.transform.childCount; i++)
        {
            this.transform.GetChild(i).gameObject.GetComponent<AudioSource>().mute = false;
        }
    }

    /// <summary>
    /// Turning off stops idle and mutes the children after saving 0; turning on unmutes the
    /// children before playing idle, so idle is audible if its source is one of them. Only SoundOn
    /// is saved to PlayerPrefs here.
    /// </summary>
    public void ToogleSound()
    {
        if(SoundManager.soundOn == 1)
        {
            SoundManager.soundOn = 0;
            SoundManager.musicOn = 0;
            PlayerPrefs.SetInt("SoundOn", 0);

            idleSound.Stop();

            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).gameObject.GetComponent<AudioSource>().Stop();
                this.transform.GetChild(i).GetComponent<AudioSource>().mute = true;
            }
        } else
        {
            for (int i = 0; i < this.transform.childCount; i++)
            {
                this.transform.GetChild(i).GetComponent<AudioSource>().mute = false;
            }

            SoundManager.soundOn = 1;
            SoundManager.musicOn = 1;
            PlayerPrefs.SetInt("SoundOn", 1);

            idleSound.Play();
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the maximum, so a list of 3 clips gives indexes 0 to 2;
    /// replacing the clip cuts off a shout that is still playing.
    /// </summary>
    public void PlayRandomShout()
    {
        int ranNum = Random.Range(0, shouts.Count);
        shoutVoice.clip = shouts[ranNum];
        shoutVoice.Play();
    }

    /// <summary>
    /// Uses the same shoutVoice source as PlayRandomShout, so a groom shout replaces any shout
    /// still playing.
    /// </summary>
    public void PlayRandomShoutGroom()
    {
        int ranNum = Random.Range(0, groomShouts.Count);
        shoutVoice.clip = groomShouts[ranNum];
        shoutVoice.Play();
    }
}
