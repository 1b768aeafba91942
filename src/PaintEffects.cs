/*
 * Holds a brush texture and size plus a list of target objects that carry AdvancedMobilePaint and
 * MeshCollider, and switches pattern painting on or off across all of them. The texture comes from
 * a direct set call, from a converted sprite, or from MakeUpSalonGameManager's static pending
 * textures, falling back to the first entries in its data asset. Effect_EnableDrawing copies the
 * current settings into each target, so texture, size and ray source must be set before it is
 * called. Effect_EnableDrawOnMultipleBlockingAMPs adds a toggling coroutine; Effect_DisableDraw
 * stops that coroutine and turns every target off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaintEffects : MonoBehaviour
{
    public List<GameObject> targetAMPs;
    public Texture2D texture;
    public AdvancedMobilePaint.DrawMode drawMode;

    public int brushSize;

    public Transform alternativeRaySource;

    /// <summary>
    /// Handle of the running toggle coroutine, kept so a new start or a disable can stop it first.
    /// </summary>
    Coroutine shuffleCoroutine;

    void Awake()
    {
        // Any targets assigned in the Inspector are dropped here, so targets arrive only at
        // runtime through Effect_AttachTargetAmp.
        targetAMPs = new List<GameObject>();
    }

    public void Effect_AttachTargetAmp(GameObject targetAMP)
    {
        // Keeping each object once matters for ShuffleColiders, which would otherwise flip a
        // duplicate twice in one pass.
        if(!targetAMPs.Contains(targetAMP))
        {
            targetAMPs.Add(targetAMP);
        }
    }

    public void Effect_SetTextureToDraw(Texture2D tex)
    {
        texture = tex;
    }

    public void Effect_SetSpriteToDraw(Sprite sprite)
    {
        texture = AdvancedMobilePaint.PaintUtils.ConvertSpriteToTexture2D(sprite);
        TextureScale.Bilinear(texture, 128, 128);
    }

    public void Effect_EnableDrawing()
    {
        foreach (var item in targetAMPs)
        {
            if(item != null)
            {
                // Settings are copied into each target at this moment, so later changes to
                // brushSize or texture apply only on the next enable call.
                item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>()
                    .SetVectorBrush(AdvancedMobilePaint.VectorBrush.Circle, brushSize, brushSize, Color.clear, texture, false, true, false, false);

                item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().brushMode =
                        AdvancedMobilePaint.BrushProperties.Pattern;
                item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawMode = AdvancedMobilePaint.DrawMode.Pattern;

                //alternativeRaySource null değilse, alternative rayi kullan
                if (alternativeRaySource != null)
                {
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().useAlternativeRay = true;
                    item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().raySource = alternativeRaySource;
                }

                // The collider and the draw flag are switched as a pair here, in
                // Effect_DisableDraw and in ShuffleColiders.
                item.GetComponent<MeshCollider>().enabled = true;
                item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = true;
            }
        }
    }

    public void Effect_SetPatternDrawingMode()
    {
        drawMode = AdvancedMobilePaint.DrawMode.Pattern;
    }

    public void Effect_SetBrushSize(int size)
    {
        brushSize = size;
    }

    public void Effect_SetAlternativeRaySource(Transform source)
    {
        alternativeRaySource = source;
    }

    public void Effect_DisableDraw()
    {
        // Stopped before disabling, or it would keep flipping targets back on.
        if(shuffleCoroutine != null)
        {
            StopCoroutine(shuffleCoroutine);
        }
        foreach (var item in targetAMPs)
        {
            if(item != null)
            {
                item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = false;
                item.GetComponent<MeshCollider>().enabled = false;
            }
        }
    }

    public void Effect_EnableDrawOnMultipleBlockingAMPs()
    {
        // Enabling first puts every target in the same on state, so collider and draw flag start
        // equal before the toggling begins.
        Effect_EnableDrawing();
        if(shuffleCoroutine != null)
        {
            StopCoroutine(shuffleCoroutine);
        }
        // The earlier coroutine is stopped above so two loops never flip the same targets.
        shuffleCoroutine = StartCoroutine(ShuffleColiders());
    }

    /// <summary>
    /// Flips one AMP every 0.01 s until stopped. Two AMPs both enabled go (off,on), (off,off),
    /// (on,off), (on,on), so each one is regularly off and a ray can reach the one behind it.
    /// Each pass goes over a copy of the list, so a target attached meanwhile joins the next pass.
    /// </summary>
    IEnumerator ShuffleColiders()
    {
        while (true)
        {
            foreach (var item in targetAMPs.ToArray())
            {
                // Both flags are flipped rather than set, so they stay in step only because they
                // started equal.
                item.GetComponent<MeshCollider>().enabled = !item.GetComponent<MeshCollider>().enabled;
                item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled = !item.GetComponent<AdvancedMobilePaint.AdvancedMobilePaint>().drawEnabled;
                yield return new WaitForSeconds(0.01f);
            }
        }
    }

    public void TakeEyeBrowTextureFromMakeUpManager(int type)
    {
        // A pending eyebrow texture is used once and then cleared, so the next call falls back to
        // the type default.
        if(MakeUpSalonGameManager.eyebrowsToDraw != null)
        {
            texture = MakeUpSalonGameManager.eyebrowsToDraw;
            MakeUpSalonGameManager.eyebrowsToDraw = null;
        }
        else
        {
            // Types 1 to 4 pick the first entry of the matching list, for example 3 gives
            // eyebrowsType3[0].texture; any other value leaves texture unchanged.
            switch (type)
            {
                case 1:
                    texture = MakeUpSalonGameManager.Instance.data.eyebrowsType1[0].texture;
                    break;

                case 2:
                    texture = MakeUpSalonGameManager.Instance.data.eyebrowsType2[0].texture;
                    break;

                case 3:
                    texture = MakeUpSalonGameManager.Instance.data.eyebrowsType3[0].texture;
                    break;

                case 4:
                    texture = MakeUpSalonGameManager.Instance.data.eyebrowsType4[0].texture;
                    break;

                default:
                    MakeUpSalonGameManager.eyebrowsToDraw = null;
                    break;
            }
        }
    }

    public void TakeEyeShadowTextureFromMakeUpSalonGameManager()
    {
        // Unlike the eyebrow, the pending eye shadow is not cleared and is reused by later calls.
        if(MakeUpSalonGameManager.eyeShadowToDraw != null)
        {
            texture = MakeUpSalonGameManager.eyeShadowToDraw;
        }
        else
        {
            // The fallback has the manager build the default from the base texture and the first
            // color, then reads the result back from the static field.
            MakeUpSalonGameManager.Instance.SetEyeShadowTextureForDraw(MakeUpSalonGameManager.Instance.data.eyeShadowTexture);
            MakeUpSalonGameManager.Instance.SetEyeShadowTextureColor(MakeUpSalonGameManager.Instance.data.eyeShadowColors[0]); //ilk renk default seçiliyor
            texture = MakeUpSalonGameManager.eyeShadowToDraw;
        }
    }

    public void TakeLipstickTextureFromMakeUpSalonManager()
    {
        //Seçilmiş lipi take et
        if(MakeUpSalonGameManager.lipsticToDraw != null)
        {
            texture = MakeUpSalonGameManager.lipsticToDraw;
        }
        else
        {
            // With no pending lipstick, the first lips entry is used, so the list needs at least
            // one item.
            texture = MakeUpSalonGameManager.Instance.data.lips[0].texture;
        }
    }
}
