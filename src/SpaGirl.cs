/*
 * Serializable group of sprites for one girl's torso and face parts, set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class SpaGirl
{
    #region Public Fields
    public Sprite torso;

    public Sprite face;
    public Sprite neck;
    public Sprite nose;
    public Sprite eyebrow;
    public Sprite eye;
    public Sprite mouth;
    #endregion
}
