/*
 * Manages a lockable item button: pressing the lock button asks SDKManager for a Reward ad, and
 * 0.5 s later a PlayerPrefs flag under ItemName is set. The item image is then made clickable and
 * the lock image hidden. Update reapplies this every frame while the pref equals 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemToUnLock : MonoBehaviour
{
    public string ItemName;
    public Image Itemimg;
    public Image Lockimg;

    public Button LockBtn;

    void Awake()
    {
        // Item clicks stay blocked until the unlock enables raycasts again.
        Itemimg.raycastTarget = false;
        
    }

    private void Start()
    {
        LockBtn.onClick.AddListener(delegate
        {
            SDKManager.Instance.ShowAd(ShowAdType.Reward, 1, "解锁角色或场景");
            // Invoked by method name after a fixed delay, so renaming ToUnlock breaks this call
            // without a compile error.
            Invoke("ToUnlock", 0.5f);
        });

        
    }

    void ToUnlock()
    {

        PlayerPrefs.SetInt(ItemName, 1);
        Itemimg.raycastTarget = true;
        Lockimg.gameObject.SetActive(false);
    }



    // Update is called once per frame
    void Update()
    {

        // Polled each frame, so a pref set anywhere under the same ItemName also unlocks this
        // button.
        if( PlayerPrefs.GetInt(ItemName, 0) == 1)
        {
            Itemimg.raycastTarget = true;
            Lockimg.gameObject.SetActive(false);
        }
    }
}
