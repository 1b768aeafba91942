/*
 * Lets a UI tool be dragged over the girl and, depending on its ToolType, switches painting on the
 * AdvancedMobilePaint targets, shows child props, plays sounds and particles or reacts to trigger
 * colliders. OnBeginDrag sets up brushes, mesh colliders and the object to move, and records that
 * object's start position. OnDrag moves that object to the pointer, kept below TopLimit. OnEndDrag
 * disables drawing, returns the object to its start and undoes the per-type effects.
 * objectBeingDragged and startPosition are the state these handlers share, and OnApplicationPause
 * and StopDraging both end a drag through OnEndDrag(null).
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using AdvancedMobilePaint;
using UnityEngine.SceneManagement;

public class Tool : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler, IPointerClickHandler
{
    #region Public Fields

    /// <summary>
    /// Chooses the branch taken in OnBeginDrag, OnEndDrag and the trigger handlers; a type with no
    /// case there gets only the shared steps.
    /// </summary>
    public ToolType type;
    public bool dragable = true;
    /// <summary>
    /// Set true in OnBeginDrag and false in OnEndDrag and OnApplicationPause.
    /// </summary>
    public bool isDraging = false;

    [Header("UKOLIKO ALAT CRTA PO TEKSTURI")]
    [Header("pattern")]
    public Texture2D AMPTexture;

    [Header("maska, ako se koristi")]
    public Texture2D mask;

    [Header("tekstura/e po kojoj se crta")]

    [Header("boja kojom se crta")]
    public Color color;

    /// <summary>
    /// Each element must carry an AdvancedMobilePaint component, since every loop calls
    /// GetComponent on it and uses the result directly.
    /// </summary>
    public GameObject[] AMPTargets;
    #endregion
    #region Private Fields

    /// <summary>
    /// anchoredPosition of objectBeingDragged at drag start, put back by OnEndDrag.
    /// </summary>
    private Vector2 startPosition;
    /// <summary>
    /// What OnDrag moves: the tool itself or one of its children, depending on type; cleared after
    /// a pause or StopDraging.
    /// </summary>
    private GameObject objectBeingDragged;
    private Transform topLimit;

    #endregion
    #region Methods

    // Start is called before the first frame update
    void Start()
    {
        // Found once here; OnDrag uses its world y as the highest point a dragged object may
        // reach, so a Canvas child named TopLimit must exist.
        topLimit = GameObject.Find("Canvas").transform.Find("TopLimit");
    }


    /// <summary>
    /// Losing focus mid-drag means OnEndDrag may never arrive, so the drag is ended here: painting
    /// is turned off, the dragged object is sent home and the type's own end is run.
    /// </summary>
    private void OnApplicationPause(bool state)
    {
        isDraging = false;
        foreach (var item in AMPTargets)
        {
            item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = false;

        }
        // A pause with no object being dragged only disables drawing and skips the per-type end.
        if (objectBeingDragged != null)
        {
            OnEndDrag(null);
        }
        objectBeingDragged = null;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A click with no drag leaves the flag as it is; OnBeginDrag sets it and OnEndDrag clears it.
        Debug.Log("IPC");
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        isDraging = true;
        // Any drag hides the tutorial, and the lookup must succeed or the drag throws here.
        GameObject.Find("Canvas").transform.Find("Tutorial").gameObject.SetActive(false);

        // A nested Canvas with override sorting and order 3 draws the tool above its siblings
        // while dragged; OnEndDrag destroys it.
        this.gameObject.AddComponent<Canvas>();
        this.gameObject.GetComponent<Canvas>().overrideSorting = true;
        this.gameObject.GetComponent<Canvas>().sortingOrder = 3;

        Debug.Log("POCEO DRAG");

        // SoundManager may be absent, so every sound call checks Instance first.
        if (SoundManager.Instance != null)
        {
            SoundManager.Instance.PlaySound("interact");
        }

        // Both paths must exist for every type, because .gameObject on a missing Find result
        // throws before the switch is reached; several types hide these cucumbers.
        GameObject cucumberLeft = GameObject.Find("Canvas").transform.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/CucumberLeft").gameObject;
        GameObject cucumberRight = GameObject.Find("Canvas").transform.Find("GirlHolder/PrincessFinal/AnimationHolder/Legs/Body/Neck/CucumberRight").gameObject;

        switch (type)
        {
            case ToolType.Sponge:

                // All AMP mesh colliders are turned off and then only the soap target's is turned
                // on; the other painting types pick their own target the same way.
                SpaSalonGameManager.Instance.DisableAllMeshCollidersForAMP();
                SpaSalonGameManager.Instance.SetActiveSoapTargetMeshCollider(true);

                foreach (var item in AMPTargets)
                {
                    // A 30 by 30 circle brush using AMPTexture as its pattern; Towel, Shower and
                    // FaceMask use 40 by 40.
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetVectorBrush(VectorBrush.Circle, 30, 30, Color.clear, AMPTexture, false, true, false, false);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().brushMode = BrushProperties.Pattern;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawMode = DrawMode.Pattern;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = true;
                }
                // Closes the girl's eyes for the drag; OnEndDrag reopens them for every type.
                SpaSalonGameManager.Instance.DisableBlinkingAndCloseEyes();

                objectBeingDragged = this.gameObject;
                startPosition = this.gameObject.GetComponent<RectTransform>().anchoredPosition;

                break;
            case ToolType.Towel:
                foreach (var item in AMPTargets)
                {
                    SpaSalonGameManager.Instance.DisableAllMeshCollidersForAMP();
                    SpaSalonGameManager.Instance.SetActiveSoapTargetMeshCollider(true);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetVectorBrush(VectorBrush.Circle, 40, 40, Color.clear, AMPTexture, false, true, false, false);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().brushMode = BrushProperties.Pattern;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawMode = DrawMode.Pattern;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = true;
                }
                SpaSalonGameManager.Instance.DisableBlinkingAndCloseEyes();

                objectBeingDragged = this.gameObject;
                startPosition = this.gameObject.GetComponent<RectTransform>().anchoredPosition;

                break;
            case ToolType.Shower:
                SpaSalonGameManager.Instance.DisableAllMeshCollidersForAMP();
                SpaSalonGameManager.Instance.SetActiveSoapTargetMeshCollider(true);
                // Only cucumbers that are showing are hidden; EyeCircleRemover, TanningCream and
                // PimplePopper do the same.
                if (cucumberLeft.activeSelf)
                {
                    cucumberLeft.SetActive(false);
                }
                if (cucumberRight.activeSelf)
                {
                    cucumberRight.SetActive(false);
                }
                if (SoundManager.Instance != null)
                {
                    SoundManager.Instance.PlaySound("shower");
                }
                foreach (var item in AMPTargets)
                {
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetVectorBrush(VectorBrush.Circle, 40, 40, Color.clear, AMPTexture, false, true, false, false);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().brushMode = BrushProperties.Pattern;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawMode = DrawMode.Pattern;
                    // With useAlternativeRay set, raySource gives the point painting is taken
                    // from, here the ToolTip under the first child; OnEndDrag turns the flag off
                    // again.
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().raySource = this.transform.GetChild(0).Find("ToolTip");
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useAlternativeRay = true;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = true;
                }
                SpaSalonGameManager.Instance.DisableBlinkingAndCloseEyes();

                objectBeingDragged = this.gameObject;
                startPosition = this.gameObject.GetComponent<RectTransform>().anchoredPosition;

                // Spray particles on the first grandchild, stopped in OnEndDrag.
                this.transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Play();

                break;
            case ToolType.FaceMask:
                SpaSalonGameManager.Instance.DisableAllMeshCollidersForAMP();
                SpaSalonGameManager.Instance.SetActiveSoapTargetMeshCollider(true);
                foreach (var item in AMPTargets)
                {
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetVectorBrush(VectorBrush.Circle, 40, 40, Color.clear, AMPTexture, false, true, false, false);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().brushMode = BrushProperties.Pattern;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawMode = DrawMode.Pattern;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useAlternativeRay = true;
                    // The first child is both the ray source and the prop shown during the drag;
                    // OnEndDrag hides it again.
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().raySource = this.transform.GetChild(0);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = true;
                }
                SpaSalonGameManager.Instance.DisableBlinkingAndCloseEyes();
                this.transform.GetChild(0).gameObject.SetActive(true);

                objectBeingDragged = this.gameObject;
                startPosition = this.gameObject.GetComponent<RectTransform>().anchoredPosition;

                break;
            case ToolType.EyeCircleRemover:
                SpaSalonGameManager.Instance.DisableAllMeshCollidersForAMP();
                // Only the eye-circles collider is enabled, and unlike the other painting tools
                // this type does not close the eyes.
                SpaSalonGameManager.Instance.SetActiveEyeCirclesMeshCollider(true);

                if (cucumberLeft.activeSelf)
                {
                    cucumberLeft.SetActive(false);
                }
                if (cucumberRight.activeSelf)
                {
                    cucumberRight.SetActive(false);
                }

                foreach (var item in AMPTargets)
                {
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetVectorBrush(VectorBrush.Circle, 30, 30, Color.clear, AMPTexture, false, true, false, false);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().brushMode = BrushProperties.Pattern;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawMode = DrawMode.Pattern;
                    // The ray source is the first grandchild.
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().raySource = this.transform.GetChild(0).GetChild(0);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useAlternativeRay = true;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = true;
                }

                objectBeingDragged = this.gameObject;
                startPosition = this.gameObject.GetComponent<RectTransform>().anchoredPosition;

                break;
            case ToolType.TanningCream:

                SpaSalonGameManager.Instance.DisableAllMeshCollidersForAMP();
                // Tanning paints on its own target collider.
                SpaSalonGameManager.Instance.SetActiveTanningTargetMeshCollider(true);
                // Tilts the cream base by -145 degrees around z; OnEndDrag rotates it back.
                this.transform.Find("TanningCream/CreamBase").Rotate(0, 0, -145);

                if (cucumberLeft.activeSelf)
                {
                    cucumberLeft.SetActive(false);
                }
                if (cucumberRight.activeSelf)
                {
                    cucumberRight.SetActive(false);
                }

                foreach (var item in AMPTargets)
                {
                    // The mask, a color brush and a 256 by 256 area-lock mask are set on each
                    // drag, and no pattern texture is used.
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetDrawingMask(mask);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().SetVectorBrush(VectorBrush.Circle, 32, 32, color, null, false, false, true, true);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().CreateAreaLockMask(256, 256);

                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().raySource = this.transform.GetChild(0).GetChild(0).GetChild(0);
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useAlternativeRay = true;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = true;
                }

                // Only the first grandchild moves, so startPosition is that child's
                // anchoredPosition, not the tool's.
                objectBeingDragged = this.transform.GetChild(0).GetChild(0).gameObject;
                startPosition = this.transform.GetChild(0).GetChild(0).gameObject.GetComponent<RectTransform>().anchoredPosition;
                break;

            case ToolType.Bandage:

                // The bandage child is shown and dragged; OnEndDrag hides it.
                this.transform.GetChild(0).gameObject.SetActive(true);
                objectBeingDragged = this.transform.GetChild(0).gameObject;
                startPosition = this.transform.GetChild(0).GetComponent<RectTransform>().anchoredPosition;

                break;

            case ToolType.Cucumber:
                // If the child at index 1 is already showing, the child at index 2 is shown and
                // dragged instead; no start position is stored for this type.
                if (this.transform.GetChild(1).gameObject.activeSelf)
                {
                    this.transform.GetChild(2).gameObject.SetActive(true);
                    objectBeingDragged = this.transform.GetChild(2).gameObject;
                }
                else
                {
                    this.transform.GetChild(1).gameObject.SetActive(true);
                    objectBeingDragged = this.transform.GetChild(1).gameObject;
                }
                SpaSalonGameManager.Instance.DisableBlinkingAndCloseEyes();
                break;
            // PimplePopper, Tweezers and Steamer do not paint; their effects come from
            // OnTriggerEnter2D.
            case ToolType.PimplePopper:

                objectBeingDragged = this.gameObject;
                startPosition = this.gameObject.GetComponent<RectTransform>().anchoredPosition;
                SpaSalonGameManager.Instance.DisableBlinkingAndCloseEyes();
                if (cucumberLeft.activeSelf)
                {
                    cucumberLeft.SetActive(false);
                }
                if (cucumberRight.activeSelf)
                {
                    cucumberRight.SetActive(false);
                }

                break;

            case ToolType.Tweezers:

                objectBeingDragged = this.gameObject;
                startPosition = this.gameObject.GetComponent<RectTransform>().anchoredPosition;
                SpaSalonGameManager.Instance.DisableBlinkingAndCloseEyes();

                break;

            case ToolType.Steamer:
                if (SoundManager.Instance != null)
                {
                    SoundManager.Instance.PlaySound("steam");
                }
                objectBeingDragged = this.gameObject;
                startPosition = this.gameObject.GetComponent<RectTransform>().anchoredPosition;
                // Steam particles on the first child, stopped in OnEndDrag.
                this.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                SpaSalonGameManager.Instance.DisableBlinkingAndCloseEyes();

                break;
            default:
                break;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Uses Input.mousePosition and Camera.main rather than eventData, and sets z to 0 so the
        // object stays in the 2D plane.
        Vector3 newPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        newPosition.z = 0;

        // Only the top is clamped: with TopLimit at y 3, a pointer mapped to y 4.5 puts the object
        // at y 3, while x and lower y values pass through unchanged.
        if (newPosition.y > topLimit.position.y)
        {
            newPosition.y = topLimit.position.y;
        }
        if (objectBeingDragged != null)
        {
            // Sets the world position here; OnEndDrag puts back the saved anchoredPosition.
            objectBeingDragged.transform.position = newPosition;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Removes the sorting Canvas added in OnBeginDrag.
        Destroy(this.gameObject.GetComponent<Canvas>());
        isDraging = false;

        // Drawing is disabled on every target whatever the type, including types that never
        // enabled it.
        foreach (var item in AMPTargets)
        {
            item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = false;
        }

        if (objectBeingDragged != null)
        {
            // Returns the object to where it was when the drag began.
            objectBeingDragged.GetComponent<RectTransform>().anchoredPosition = startPosition;
        }
        // Runs for every type, including those that did not close the eyes.
        SpaSalonGameManager.Instance.EnableBlinkingAndOpenEyes();

        switch (type)
        {
            case ToolType.FaceMask:

                // Hides the mask child shown at drag start.
                this.transform.GetChild(0).gameObject.SetActive(false);
                if (SoundManager.Instance != null)
                {
                    SoundManager.Instance.PlaySound("natural");
                }

                foreach (var item in AMPTargets)
                {
                    // Resets the ray, so later painting no longer takes its rays from this tool's
                    // child.
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useAlternativeRay = false;
                }

                break;
            case ToolType.Shower:

                this.transform.GetChild(0).GetChild(0).GetComponent<ParticleSystem>().Stop();
                if (SoundManager.Instance != null)
                {
                    SoundManager.Instance.StopSound("shower");
                }

                foreach (var item in AMPTargets)
                {
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useAlternativeRay = false;
                }

                break;
            case ToolType.EyeCircleRemover:

                foreach (var item in AMPTargets)
                {
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useAlternativeRay = false;
                }

                break;


            case ToolType.Steamer:

                this.transform.GetChild(0).GetComponent<ParticleSystem>().Stop();
                if (SoundManager.Instance != null)
                {
                    SoundManager.Instance.StopSound("steam");
                }

                break;

            case ToolType.Tweezers:
                // Resets the tweezers animation even if no brow was touched.
                this.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Stop");
                break;

            case ToolType.Bandage:

                if (objectBeingDragged != null)
                {
                    objectBeingDragged.gameObject.SetActive(false);
                }

                break;
            // Hides the cucumber child that was shown and dragged.
            case ToolType.Cucumber:
                if (objectBeingDragged != null)
                {
                    objectBeingDragged.gameObject.SetActive(false);
                }

                break;

            case ToolType.TanningCream:

                foreach (var item in AMPTargets)
                {
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useAlternativeRay = false;
                }
                // Undoes the -145 tilt applied at drag start, once: a pause or StopDraging that
                // already undid it has cleared objectBeingDragged.
                if (objectBeingDragged != null)
                {
                    this.transform.Find("TanningCream/CreamBase").Rotate(0, 0, 145);
                }

                break;

            case ToolType.PimplePopper:

                // The pimple sound plays when the popper is released, not on each pop.
                if (SoundManager.Instance != null)
                {
                    SoundManager.Instance.PlaySound("pimples");
                }

                break;
            default:
                break;
        }

    }

    /// <summary>
    /// isDraging is not checked, so this runs whenever the colliders meet; for Tweezers,
    /// PimplePopper and Steamer the other collider must have a parent, since its parent's name is
    /// read directly.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("TRIGGER ENTER " + type);
        switch (type)
        {
            case ToolType.Tweezers:
                // Each brow piece is hidden on first contact, along with the action animation,
                // falling-brow particles and a sound.
                if (other.transform.parent.name == "FuzzyBrowHolder")
                {
                    this.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Action");
                    this.transform.GetChild(0).Find("ParticlesHolder/FallingEyebrows").GetComponent<ParticleSystem>().Play();
                    if (SoundManager.Instance != null)
                    {
                        SoundManager.Instance.PlaySound("scissors");
                    }
                    other.gameObject.SetActive(false);
                }
                break;
            case ToolType.PimplePopper:
                if (other.transform.parent.name == "PimplesTarget")
                {
                    // Pops a pimple by hiding it.
                    other.gameObject.SetActive(false);
                }
                break;
            case ToolType.Steamer:
                if(other.transform.parent.name == "PimplesTarget")
                {
                    // Shows the pimple's first child instead of hiding the pimple, so each pimple
                    // must have at least one child.
                    other.transform.GetChild(0).gameObject.SetActive(true);
                }
                break;

            default:
                break;
        }
    }

    public void OnTriggerExit2D(Collider2D other)
    {
        switch (type)
        {
            // Any collider leaving stops the tweezers animation and particles, whatever its
            // parent.
            case ToolType.Tweezers:
                this.transform.GetChild(0).GetComponent<Animator>().SetTrigger("Stop");
                this.transform.GetChild(0).Find("ParticlesHolder/FallingEyebrows").GetComponent<ParticleSystem>().Stop();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Ends a drag from outside the event system: it runs the full OnEndDrag, then clears
    /// objectBeingDragged so that a following OnEndDrag leaves the object where it is.
    /// </summary>
    public void StopDraging()
    {
        OnEndDrag(null);
        objectBeingDragged = null;
    }
    #endregion
}
