/*
 * Applies the reward for a watched video to whichever item a dress-up or cake screen queued for
 * unlocking. The caller first sets the static fields: the item list, the index, the screen name
 * and, for the bride and groom screens, the hair or shoe flags. VideoRewarded then casts itemsList
 * to the matching list type and sets that item's unlocked flag. It saves through the scene's game
 * manager data and hides the lock overlay on the matching button in the scroll content. Instance
 * finds the scene object on first use, and Awake keeps it alive across scene loads.
 */
using System.Collections.Generic;
using UnityEngine;


public class AdsManager : MonoBehaviour
{
    //DATA to know what we are currently unlocking:
    public static object itemsList{
        get;set;
    }
    /// <summary>
    /// Used both as the list index and, plus one, as the child index of the button under the scroll
    /// Content.
    /// </summary>
    public static int indexOfItemToUnlock { get; set; }
    /// <summary>
    /// Picks the switch branch in VideoRewarded: "BrideDressUp", "CakeMaker" or "GroomDressUp"; any
    /// other value unlocks nothing and only clears unlockingInProgress and rewardPlayer.
    /// </summary>
    public static string watchVideoInitiatedFromSalon { get; set; }
    /// <summary>
    /// The three flags pick the list type inside their branch and are reset to false once used.
    /// </summary>
    public static bool isBrideShoes { get; set; }
    public static bool isBridehair { get; set; }
    public static bool isGroomShoes { get; set; }

    #region Unity Ads
    public static bool videoReady;
    public static bool unlockingInProgress;
    static bool rewardPlayer = false;
    public static GameObject itemForUnlocking;
    #endregion Unity Ads


    private static AdsManager instance = null;
    public static AdsManager Instance
    {
        get
        {
            // Searched only while no instance is cached; returns null if no AdsManager exists in
            // the loaded scenes.
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
            }
            return instance;
        }
    }


    private void Awake()
    {
        name = GetType().Name;
        DontDestroyOnLoad(gameObject);
    }


    public void VideoRewarded() {

        #region Update UI data
        // Cleared before the switch, so it is reset even when the screen name matches no case.
        unlockingInProgress = false;
        switch (watchVideoInitiatedFromSalon)
        {
            case "BrideDressUp":

                #region when male turns on wathcing the vid in Bride menu to unlock new itmen:
                // Hair is tested before shoes; if both flags are set, only the hair list is used
                // and isBrideShoes stays true for the next reward.
                if(isBridehair)
                {
                    (itemsList as List<Hair>)[indexOfItemToUnlock].unlocked = true;  
                    isBridehair=false; 
                } else if (isBrideShoes)
                {
                    (itemsList as List<Shoes>)[indexOfItemToUnlock].unlocked = true;
                    isBrideShoes = false; 
                } else {
                  (itemsList as List<DressUpItem>)[indexOfItemToUnlock].unlocked = true;
                }
                #endregion
            
                // Persists the new flag at once; needs an object named BrideDressUpGameManager in
                // the current scene, or Find returns null and this line throws.
                GameObject.Find("BrideDressUpGameManager").GetComponent<BrideDressUpGameManager>().data.SaveUnlockedDataToPrefs();
                // Child 1 of the item button is the lock overlay being hidden; for example index 2
                // targets Content child 3.
                GameObject.Find("Canvas").transform.Find("MenuHolder/AnimationHolder/DressUpInterface/ButtonsHolder/AnimationHolder/Category Items Scroll/Viewport/Content").transform.GetChild(indexOfItemToUnlock+1).GetChild(1).gameObject.SetActive(false);
                Debug.Log("OTKLJUCANO U BRIDE DRESS UP-u");
                break;

            case "CakeMaker":
                (itemsList as List<CakeItem>)[indexOfItemToUnlock].unlocked = true;
                GameObject.Find("CakeMakerGameManager").GetComponent<CakeMakerGameManager>().data.SaveUnlockedDataToPrefs(); 

                GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/CategoryItemsScroll/Viewport/Content").transform.GetChild(indexOfItemToUnlock + 1).GetChild(1).gameObject.SetActive(false);
                break;

            case "GroomDressUp":

                #region when male turns on wathcing the vid in Groom menu to unlock new itmen:
                if (isGroomShoes)
                {
                    (itemsList as List<GroomShoes>)[indexOfItemToUnlock].unlocked = true;
                    isGroomShoes=false;
                }
                else
                {
                   (itemsList as List<GroomDressUpItem>)[indexOfItemToUnlock].unlocked = true;
                }
                #endregion
                GroomDressUpData groomData = GameObject.Find("GroomDressUpGameManager").GetComponent<GroomDressUpGameManager>().data;
                groomData.SaveUnlockedDataToPrefs();

                // The ties category lists the ties and then the bow ties, so bow tie i is child
                // ties.Count + i + 1.
                int child = indexOfItemToUnlock + 1 + (itemsList == groomData.bowties ? groomData.ties.Count : 0);
                GameObject.Find("Canvas").transform.Find("MainMenu/AnimationHolder/CategoryItemsScroll/Viewport/Content").transform.GetChild(child).GetChild(1).gameObject.SetActive(false);
                break;
        }
        // Reset at the end of every call, whichever branch ran.
        rewardPlayer = false;
        #endregion
    }


}
