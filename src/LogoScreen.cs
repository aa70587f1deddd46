/*
 * Shows the logo scene for eight seconds and then loads TitleScreen; in debug mode Keypad0 loads
 * it at once.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class LogoScreen : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(GoToNextScreen());
    }

    IEnumerator GoToNextScreen()
    {
        yield return new WaitForSeconds(8);
        SceneManager.LoadScene("TitleScreen");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad0) && GameState.playerStats.debugModeOn)
        {
            SceneManager.LoadScene("TitleScreen");
        }
    }
}
