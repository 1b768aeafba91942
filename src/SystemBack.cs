/*
 * Loads HomeScene when escape is pressed in MapScene; in any other scene, this script ignores the
 * key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SystemBack : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            if (SceneManager.GetActiveScene().name == "MapScene")
            {
                SceneManager.LoadScene("HomeScene");
            }
        }
    }
}
