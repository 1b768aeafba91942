/*
 * A ScriptableObject asset holds the sprites for eight kinds of cake parts, and remembers which of
 * them the player has unlocked. Each part list holds CakeItem entries, each pairing a sprite with
 * an unlocked flag. The Default sprites are kept apart from these lists. SaveUnlockedDataToPrefs
 * writes each list's unlocked positions to PlayerPrefs as a string of comma-terminated indices,
 * and LoadDataFromPrefs reads the same keys back into the flags. The two methods rely on sharing
 * those eight key names and that string format.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CakeItem
{
	public Sprite sprite;
	/// <summary>
	/// Only written as true by LoadDataFromPrefs; nothing in this class sets it back to false.
	/// </summary>
	public bool unlocked;
}

[CreateAssetMenu(menuName = "CakeMakerData", fileName = "CakeMakerData")]
public class CakeMakerData : ScriptableObject
{
	[Header("DEFAULTS:")]
	public Sprite defaultCakeLayerSprite;
	public Sprite defaultCakeBaseSprite;
	public Sprite defaultCake1stLayerDecorationSprite;
	public Sprite defaultCake2ndLayerDecorationSprite;
	public Sprite defaultCake3rdLayerDecorationSprite;
	public Sprite defaultCakeFlowersSprite;
	public Sprite defaultCakeRingSprite;
	public Sprite defaultFiguresSprite;
	public Sprite defaultCakeRibbonSprite;
	public Sprite defaultCakeToppingSprite;
	[Header("ALL DATA")]
	public List<CakeItem> cakeLayers;
	public List<CakeItem> cakeBases;
	public List<CakeItem> cakeDecorations;
	public List<CakeItem> cakeRings;
	public List<CakeItem> cakeFigures;
	public List<CakeItem> cakeFlowers;
	public List<CakeItem> cakeRibbons;
	public List<CakeItem> cakeToppings;

	/// <summary>
	/// Each list is assigned by reference, so the new object and copy share the same List and
	/// CakeItem instances, and unlocking an item through either is seen by both.
	/// </summary>
	public CakeMakerData(CakeMakerData copy)
	{
		defaultCakeLayerSprite = copy.defaultCakeLayerSprite;
		defaultCakeBaseSprite = copy.defaultCakeBaseSprite;
		defaultCake1stLayerDecorationSprite = copy.defaultCake1stLayerDecorationSprite;
		defaultCake2ndLayerDecorationSprite = copy.defaultCake2ndLayerDecorationSprite;
		defaultCake3rdLayerDecorationSprite = copy.defaultCake3rdLayerDecorationSprite;
		defaultCakeFlowersSprite = copy.defaultCakeFlowersSprite;
		defaultCakeRingSprite = copy.defaultCakeRingSprite;
		defaultFiguresSprite = copy.defaultFiguresSprite;
		defaultCakeRibbonSprite = copy.defaultCakeRibbonSprite;
		defaultCakeToppingSprite = copy.defaultCakeToppingSprite;
		cakeLayers = copy.cakeLayers;
		cakeBases = copy.cakeBases;
		cakeDecorations = copy.cakeDecorations; 
		cakeRings = copy.cakeRings;
		cakeFigures = copy.cakeFigures;
		cakeFlowers = copy.cakeFlowers;
		cakeRibbons = copy.cakeRibbons;
		cakeToppings = copy.cakeToppings;
	}

	/// <summary>
	/// Each of the eight blocks follows the same steps. If the key is absent, that list keeps its
	/// current flags.
	/// </summary>
	public void LoadDataFromPrefs()
	{
		// Example: the stored value "0,2," yields the indices [0, 2], so items 0 and 2 of
		// cakeLayers get unlocked = true.
		if (PlayerPrefs.HasKey("UnlockedLayers"))
		{
			var unlockedPrefsDataString = PlayerPrefs.GetString("UnlockedLayers");
			var unlockedIndices = new List<int>();
			var unlockedIndex = "";
			// Digits build up in unlockedIndex until a comma ends the token. Any characters after
			// the last comma are dropped, because only a comma triggers the parse.
			for (int i = 0; i < unlockedPrefsDataString.Length; i++)
			{
				if (unlockedPrefsDataString[i] == ',')
				{
					// int.Parse throws FormatException on an empty token, such as the one between
					// two adjacent commas, and the rest of loading stops there.
					unlockedIndices.Add(int.Parse(unlockedIndex));
					unlockedIndex = "";
				}
				else
					unlockedIndex += unlockedPrefsDataString[i];
			}
			// An index at or past cakeLayers.Count matches no position and has no effect. A flag
			// already true is never cleared, so loading only adds unlocks.
			for (int i = 0; i < cakeLayers.Count; i++)
			{
				if (unlockedIndices.Contains(i))
					cakeLayers[i].unlocked = true;
			}
		}
		if (PlayerPrefs.HasKey("UnlockedBases"))
		{
			var unlockedPrefsDataString = PlayerPrefs.GetString("UnlockedBases");
			var unlockedIndices = new List<int>();
			var unlockedIndex = "";
			for (int i = 0; i < unlockedPrefsDataString.Length; i++)
			{
				if (unlockedPrefsDataString[i] == ',')
				{
					unlockedIndices.Add(int.Parse(unlockedIndex));
					unlockedIndex = "";
				}
				else
					unlockedIndex += unlockedPrefsDataString[i];
			}
			for (int i = 0; i < cakeBases.Count; i++)
			{
				if (unlockedIndices.Contains(i))
					cakeBases[i].unlocked = true;
			}
		}
		if (PlayerPrefs.HasKey("UnlockedDecorations"))
		{
			var unlockedPrefsDataString = PlayerPrefs.GetString("UnlockedDecorations");
			var unlockedIndices = new List<int>();
			var unlockedIndex = "";
			for (int i = 0; i < unlockedPrefsDataString.Length; i++)
			{
				if (unlockedPrefsDataString[i] == ',')
				{
					unlockedIndices.Add(int.Parse(unlockedIndex));
					unlockedIndex = "";
				}
				else
					unlockedIndex += unlockedPrefsDataString[i];
			}
			for (int i = 0; i < cakeDecorations.Count; i++)
			{
				if (unlockedIndices.Contains(i))
					cakeDecorations[i].unlocked = true;
			}
		}
		if (PlayerPrefs.HasKey("UnlockedRings"))
		{
			var unlockedPrefsDataString = PlayerPrefs.GetString("UnlockedRings");
			var unlockedIndices = new List<int>();
			var unlockedIndex = "";
			for (int i = 0; i < unlockedPrefsDataString.Length; i++)
			{
				if (unlockedPrefsDataString[i] == ',')
				{
					unlockedIndices.Add(int.Parse(unlockedIndex));
					unlockedIndex = "";
				}
				else
					unlockedIndex += unlockedPrefsDataString[i];
			}
			for (int i = 0; i < cakeRings.Count; i++)
			{
				if (unlockedIndices.Contains(i))
					cakeRings[i].unlocked = true;
			}
		}
		if (PlayerPrefs.HasKey("UnlockedFigures"))
		{
			var unlockedPrefsDataString = PlayerPrefs.GetString("UnlockedFigures");
			var unlockedIndices = new List<int>();
			var unlockedIndex = "";
			for (int i = 0; i < unlockedPrefsDataString.Length; i++)
			{
				if (unlockedPrefsDataString[i] == ',')
				{
					unlockedIndices.Add(int.Parse(unlockedIndex));
					unlockedIndex = "";
				}
				else
					unlockedIndex += unlockedPrefsDataString[i];
			}
			for (int i = 0; i < cakeFigures.Count; i++)
			{
				if (unlockedIndices.Contains(i))
					cakeFigures[i].unlocked = true;
			}
		}
		if (PlayerPrefs.HasKey("UnlockedFlowers"))
		{
			var unlockedPrefsDataString = PlayerPrefs.GetString("UnlockedFlowers");
			var unlockedIndices = new List<int>();
			var unlockedIndex = "";
			for (int i = 0; i < unlockedPrefsDataString.Length; i++)
			{
				if (unlockedPrefsDataString[i] == ',')
				{
					unlockedIndices.Add(int.Parse(unlockedIndex));
					unlockedIndex = "";
				}
				else
					unlockedIndex += unlockedPrefsDataString[i];
			}
			for (int i = 0; i < cakeFlowers.Count; i++)
			{
				if (unlockedIndices.Contains(i))
					cakeFlowers[i].unlocked = true;
			}
		}
		if (PlayerPrefs.HasKey("UnlockedRibbons"))
		{
			var unlockedPrefsDataString = PlayerPrefs.GetString("UnlockedRibbons");
			var unlockedIndices = new List<int>();
			var unlockedIndex = "";
			for (int i = 0; i < unlockedPrefsDataString.Length; i++)
			{
				if (unlockedPrefsDataString[i] == ',')
				{
					unlockedIndices.Add(int.Parse(unlockedIndex));
					unlockedIndex = "";
				}
				else
					unlockedIndex += unlockedPrefsDataString[i];
			}
			for (int i = 0; i < cakeRibbons.Count; i++)
			{
				if (unlockedIndices.Contains(i))
					cakeRibbons[i].unlocked = true;
			}
		}
		// This is the last key read. The same parse-then-flag steps apply to cakeToppings.
		if (PlayerPrefs.HasKey("UnlockedToppings"))
		{
			var unlockedPrefsDataString = PlayerPrefs.GetString("UnlockedToppings");
			var unlockedIndices = new List<int>();
			var unlockedIndex = "";
			for (int i = 0; i < unlockedPrefsDataString.Length; i++)
			{
				if (unlockedPrefsDataString[i] == ',')
				{
					unlockedIndices.Add(int.Parse(unlockedIndex));
					unlockedIndex = "";
				}
				else
					unlockedIndex += unlockedPrefsDataString[i];
			}
			for (int i = 0; i < cakeToppings.Count; i++)
			{
				if (unlockedIndices.Contains(i))
					cakeToppings[i].unlocked = true;
			}
		}
	}

	/// <summary>
	/// Each list is written under the same key LoadDataFromPrefs reads, in ascending position
	/// order, with every index followed by a comma. The loader needs that trailing comma to capture
	/// the final index.
	/// </summary>
	public void SaveUnlockedDataToPrefs()
	{
		// Reset after each list so one key's indices don't carry into the next key.
		var sortedUnlocks = "";
		foreach (var unlock in cakeLayers)
		{
			if (unlock.unlocked == true)
			{
				// IndexOf compares CakeItem references and returns the first match. If the same
				// instance appeared twice in a list, both entries would save as the earlier index.
				var itemIndex = cakeLayers.IndexOf(unlock);
				sortedUnlocks += itemIndex + ",";
			}
		}
		// If nothing is unlocked, an empty string is stored. The key then exists, and loading
		// parses no indices from it.
		PlayerPrefs.SetString("UnlockedLayers", sortedUnlocks);
		sortedUnlocks = "";
		foreach (var unlock in cakeBases)
		{
			if (unlock.unlocked == true)
			{
				var itemIndex = cakeBases.IndexOf(unlock);
				sortedUnlocks += itemIndex + ",";
			}
		}
		PlayerPrefs.SetString("UnlockedBases", sortedUnlocks);
		sortedUnlocks = "";
		foreach (var unlock in cakeDecorations)
		{
			if (unlock.unlocked == true)
			{
				var itemIndex = cakeDecorations.IndexOf(unlock);
				sortedUnlocks += itemIndex + ",";
			}
		}
		PlayerPrefs.SetString("UnlockedDecorations", sortedUnlocks);
		sortedUnlocks = "";
		foreach (var unlock in cakeRings)
		{
			if (unlock.unlocked == true)
			{
				var itemIndex = cakeRings.IndexOf(unlock);
				sortedUnlocks += itemIndex + ",";
			}
		}
		PlayerPrefs.SetString("UnlockedRings", sortedUnlocks);
		sortedUnlocks = "";
		foreach (var unlock in cakeFigures)
		{
			if (unlock.unlocked == true)
			{
				var itemIndex = cakeFigures.IndexOf(unlock);
				sortedUnlocks += itemIndex + ",";
			}
		}
		PlayerPrefs.SetString("UnlockedFigures", sortedUnlocks);
		sortedUnlocks = "";
		foreach (var unlock in cakeFlowers)
		{
			if (unlock.unlocked == true)
			{
				var itemIndex = cakeFlowers.IndexOf(unlock);
				sortedUnlocks += itemIndex + ",";
			}
		}
		PlayerPrefs.SetString("UnlockedFlowers", sortedUnlocks);
		sortedUnlocks = "";
		foreach (var unlock in cakeRibbons)
		{
			if (unlock.unlocked == true)
			{
				var itemIndex = cakeRibbons.IndexOf(unlock);
				sortedUnlocks += itemIndex + ",";
			}
		}
		PlayerPrefs.SetString("UnlockedRibbons", sortedUnlocks);
		sortedUnlocks = "";
		foreach (var unlock in cakeToppings)
		{
			if (unlock.unlocked == true)
			{
				var itemIndex = cakeToppings.IndexOf(unlock);
				sortedUnlocks += itemIndex + ",";
			}
		}
		// This writes the key itself but does not call PlayerPrefs.Save; flushing to disk is left
		// to Unity's own timing or to other callers.
		PlayerPrefs.SetString("UnlockedToppings", sortedUnlocks);
	}
}
