/*
 * Click handler that logs and exits the application without saving.
 */
using UnityEngine;

public class QuitBtn : MonoBehaviour {

    void OnClick()
    {
        Debug.Log("quitting");
        Application.Quit();
    }
}
