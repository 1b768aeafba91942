/*
 * Animates an intro progress bar, adding 0.01 to the fill every 0.03 s, then loads the "Splash"
 * scene after about 100 steps, roughly three seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class IntroLoading : MonoBehaviour
{
    public Image progressBar;
    private float progress;


    void Start()
    {
        StartCoroutine(loading());
    }

    IEnumerator loading()
    {
        while(progress  < 1)
        {
            // Fill is set before the increment, so the bar shows the value from the previous step
            // and the scene loads once progress reaches 1.
            progressBar.fillAmount = progress;
            progress += 0.01f;
            yield return new WaitForSeconds(0.03f);
        }
        SceneManager.LoadScene("Splash");
    }

}
