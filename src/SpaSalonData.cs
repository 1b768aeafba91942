/*
 * Asset holding the girl list and the selected girl's index, which can be refreshed from
 * PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "SpaSalonData", menuName = "SpaSalonData")]
public class SpaSalonData : ScriptableObject
{
    #region Public Fields    

    public int selectedGirlIndex;
    
    public List<SpaGirl> girls;
    #endregion

    #region Methods
    public void LoadDataFromPrefs() {
        // If the key is missing, the index keeps the value stored in the asset.
        if (PlayerPrefs.HasKey("SelectedGirl")) {
            selectedGirlIndex = PlayerPrefs.GetInt("SelectedGirl");
        }
    }
    #endregion

}
