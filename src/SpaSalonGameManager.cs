/*
 * Runs one spa-salon scene. On start it loads saved data, dresses the character from the selected
 * girl entry, gives each paint target its RawImage texture one frame later, and begins an endless
 * blink loop. Other scripts reach it through the static Instance to switch the targets'
 * MeshColliders, shut or reopen the eyes, and leave the scene. Leaving plays the Canvas Transition
 * animation, waits 0.7 seconds, then loads the named scene. Escape closes an open offerwall panel,
 * or otherwise goes back to the map.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SpaSalonGameManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first manager to wake up; any later copy destroys its whole GameObject, so only
	/// one manager stays active.
	/// </summary>
	public static SpaSalonGameManager Instance;

	[Header("SO Data")]
	public SpaSalonData Data;

	[Header("AMP's")]
	public GameObject soapTarget;
	public GameObject tanningTarget;
	public GameObject circleLeft;
	public GameObject circleRight;

	/// <summary>
	/// Found by name in Start, so an object named EyesHolder must exist by then; every eye method
	/// resolves child paths under it.
	/// </summary>
	private Transform eyesHolder;
	public bool canBlink = true;

	/// <summary>
	/// Seconds open, then seconds closed, in each blink cycle: with 2.5 and 0.5 the eyes blink once
	/// every 3 seconds.
	/// </summary>
	public float OpenEyesBlinkDelay = 2.5f;
	public float ClosedEyesBlinkDelay = 0.5f;

	/// <summary>
	/// Makes InitializeAMPs assign the textures only once, even if the coroutine is started again.
	/// </summary>
	private bool ampsInitialized = false;

	private void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
		}
		else
		{
			Destroy(this.gameObject);
		}
	}

	// Start is called before the first frame update
	private void Start()
	{
		Input.multiTouchEnabled = false;

		// Must run before LoadGirl, which reads selectedGirlIndex from this data.
		Data.LoadDataFromPrefs();

		canBlink = true;
		eyesHolder = GameObject.Find("EyesHolder").transform;

		tanningTarget.SetActive(false);

		StartCoroutine(InitializeAMPs());

		StartCoroutine(Blinking());
		LoadGirl();
	}

	public IEnumerator InitializeAMPs()
	{
		// Waits until the end of the first frame before it reads any RawImage texture.
		yield return new WaitForEndOfFrame();

		if (!ampsInitialized)
		{
			//Re-Assign Textures For AMP
			soapTarget.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)soapTarget.GetComponent<RawImage>().texture);
			// The tanning target was hidden in Start; it is shown here before its texture is read,
			// and it stays shown.
			tanningTarget.SetActive(true);
			tanningTarget.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)tanningTarget.GetComponent<RawImage>().texture);
			circleLeft.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)circleLeft.GetComponent<RawImage>().texture);
			circleRight.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)circleRight.GetComponent<RawImage>().texture);

			soapTarget.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)soapTarget.GetComponent<RawImage>().texture);
			tanningTarget.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)tanningTarget.GetComponent<RawImage>().texture);
			circleLeft.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)circleLeft.GetComponent<RawImage>().texture);
			circleRight.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingTexture((Texture2D)circleRight.GetComponent<RawImage>().texture);

			ampsInitialized = true;
		}
	}

	public void LoadGirl(int index)
	{
		// The index must be within Data.girls, or the lookup in LoadGirl throws.
		Data.selectedGirlIndex = index;
		LoadGirl();
	}

	public void LoadGirl()
	{
		// Looks up Legs by name on every call and sets eight Image sprites from the selected
		// entry; both eyebrows share one sprite, and so do both eye outlines.
		Transform legs = GameObject.Find("Legs").transform;
		legs.transform.Find("Body/Body1").GetComponent<Image>().sprite = Data.girls[Data.selectedGirlIndex].torso;
		legs.transform.Find("Body/Neck/Neck1").GetComponent<Image>().sprite = Data.girls[Data.selectedGirlIndex].neck;
		legs.transform.Find("Body/Neck/Head").GetComponent<Image>().sprite = Data.girls[Data.selectedGirlIndex].face;
		legs.transform.Find("Body/Neck/Head/Nose").GetComponent<Image>().sprite = Data.girls[Data.selectedGirlIndex].nose;
		legs.transform.Find("Body/Neck/Head/EyeBrowLeft").GetComponent<Image>().sprite = Data.girls[Data.selectedGirlIndex].eyebrow;
		legs.transform.Find("Body/Neck/Head/EyeBrowRight").GetComponent<Image>().sprite = Data.girls[Data.selectedGirlIndex].eyebrow;
		legs.transform.Find("Body/Neck/Head/EyesHolder/EyeHolderLeft/EyeOpenLeft/EyeOutlineLeft").GetComponent<Image>().sprite = Data.girls[Data.selectedGirlIndex].eye;
		legs.transform.Find("Body/Neck/Head/EyesHolder/EyeHolderRight/EyeOpenRight/EyeOutlineRight").GetComponent<Image>().sprite = Data.girls[Data.selectedGirlIndex].eye;
	}

	public void SetActiveSoapTargetMeshCollider(bool state)
	{
		if (state)
		{
			soapTarget.GetComponent<MeshCollider>().enabled = true;
		}
		else
		{
			soapTarget.GetComponent<MeshCollider>().enabled = false;
		}
	}

	public void SetActiveTanningTargetMeshCollider(bool state)
	{
		if (state)
		{
			tanningTarget.GetComponent<MeshCollider>().enabled = true;
		}
		else
		{
			tanningTarget.GetComponent<MeshCollider>().enabled = false;
		}
	}

	public void SetActiveEyeCirclesMeshCollider(bool state)
	{
		if (state)
		{
			circleLeft.GetComponent<MeshCollider>().enabled = true;
			circleRight.GetComponent<MeshCollider>().enabled = true;
		}
		else
		{
			circleLeft.GetComponent<MeshCollider>().enabled = false;
			circleRight.GetComponent<MeshCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Switches off all four targets' colliders at once.
	/// </summary>
	public void DisableAllMeshCollidersForAMP()
	{
		soapTarget.GetComponent<MeshCollider>().enabled = false;
		circleLeft.GetComponent<MeshCollider>().enabled = false;
		circleRight.GetComponent<MeshCollider>().enabled = false;
		tanningTarget.GetComponent<MeshCollider>().enabled = false;
	}

	// Blinking

	public void DisableBlinkingAndCloseEyes()
	{
		// The flag is cleared before closing, so the blink loop cannot reopen the eyes until
		// EnableBlinkingAndOpenEyes runs.
		canBlink = false;
		CloseEyes();
	}

	public void EnableBlinkingAndOpenEyes()
	{
		canBlink = true;
		OpenEyes();
	}

	/// <summary>
	/// Not gated by canBlink, so the loop keeps closing the eyes while blinking is off; only
	/// opening is blocked.
	/// </summary>
	public void CloseEyes()
	{
		eyesHolder.Find("EyeHolderLeft/EyeOpenLeft").gameObject.SetActive(false);
		eyesHolder.Find("EyeHolderRight/EyeOpenRight").gameObject.SetActive(false);
		eyesHolder.Find("EyeHolderLeft/EyeClosedLeft").gameObject.SetActive(true);
		eyesHolder.Find("EyeHolderRight/EyeClosedRight").gameObject.SetActive(true);
	}

	public void OpenEyes()
	{
		if (canBlink)
		{
			eyesHolder.Find("EyeHolderLeft/EyeOpenLeft").gameObject.SetActive(true);
			eyesHolder.Find("EyeHolderRight/EyeOpenRight").gameObject.SetActive(true);
			eyesHolder.Find("EyeHolderLeft/EyeClosedLeft").gameObject.SetActive(false);
			eyesHolder.Find("EyeHolderRight/EyeClosedRight").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Started once in Start and never stopped; each pass opens the eyes, waits, closes them and
	/// waits.
	/// </summary>
	public IEnumerator Blinking()
	{
		while (true)
		{
			OpenEyes();
			yield return new WaitForSeconds(OpenEyesBlinkDelay);

			CloseEyes();
			yield return new WaitForSeconds(ClosedEyesBlinkDelay);
		}
	}

	public void LoadNextLevel()
	{
		SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 2, "点击下一步");
		SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "全屏视屏弹出后");
		StartCoroutine(Transition("MakeUpSalon"));
	}

	public void BackToMap()
	{
        SDKManager.Instance.RepeatShowBan(2.0f, 30, "进入首页展示Banner");
		SDKManager.Instance.ShowAd(ShowAdType.ChaPing, 1, "点击返回选择界面");
		StartCoroutine(Transition("MapScene"));
	}

	public void BackToHome()
	{
        SDKManager.Instance.RepeatShowBan(2.0f, 30, "进入首页展示Banner");
		// Writes the flag and saves PlayerPrefs at once, before the scene changes.
		PlayerPrefs.SetString("ShowCrossInterstitial", "DAAA");
		PlayerPrefs.Save();
		StartCoroutine(Transition("HomeScene"));
	}

	public IEnumerator Transition(string scene)
	{
		// The Canvas needs a child named Transition whose Animator has a state called Transition.
		GameObject.Find("Canvas").transform.Find("Transition").gameObject.SetActive(true);
		GameObject.Find("Canvas").transform.Find("Transition").GetComponent<Animator>().Play("Transition");
		// Gives the animation 0.7 seconds to play before the scene load cuts it off.
		yield return new WaitForSeconds(.7f);
		if (scene == "MapScene")
		{
		}
		else if (scene == "HomeScene")
		{
			// Only a return to HomeScene shows an extra ad after the animation.
			SDKManager.Instance.ShowAd(ShowAdType.VideoAD, 1, "返回首页展示全屏");
		}
		SceneManager.LoadScene(scene);
	}

	// Update is called once per frame
	private void Update()
	{
		// Call my function on esc
		if (Input.GetKeyDown("escape"))
		{
			// If CanvasPromotion exists and its offerwall is showing, escape only hides it; with
			// no such canvas, or a hidden offerwall, escape goes back to the map.
			GameObject cPromotion = GameObject.Find("CanvasPromotion");
			if (cPromotion != null)
			{
				if (cPromotion.transform.Find("CrossPromotionOfferwall").gameObject.activeSelf)
				{
					cPromotion.transform.Find("CrossPromotionOfferwall").gameObject.SetActive(false);
				}
				else
				{
					BackToMap();
				}
			}
			else
			{
				BackToMap();
			}
		}
	}
}
