/*
 * Button handler that plays a snap sound and returns to the Map scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WinUI : MonoBehaviour {

    public void BackToMap()
    {
        SFXHelper.PlaySFX(SFX.instance.snap, 0.15f);
        NavigationManager.NavigateTo("Map", true);
    }

}
