/*
 * Forwards a click on this UI object to NavigationManager.GoBack.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {

    void OnClick()
    {
        NavigationManager.GoBack();
    }
}
