/*
 * Click handler that opens the Store scene through NavigationManager.
 */
using UnityEngine;

public class StoreBtn : MonoBehaviour {

	void OnClick () {
        NavigationManager.NavigateTo("Store", true);
	}
}
