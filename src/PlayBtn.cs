/*
 * Click handler that sends the player to the Map scene.
 */
using UnityEngine;

public class PlayBtn : MonoBehaviour {

    void OnClick()
    {
        NavigationManager.NavigateTo("Map", true);
    }
}
