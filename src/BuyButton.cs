/*
 * On click, buys the selected shop item, then asks the tagged ShopManager to show its map prompt.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour {

	private ShopManager shopMan;

    void Awake()
    {
		shopMan = GameObject.FindGameObjectWithTag("ShopManager").GetComponent<ShopManager>();
    }

    void OnClick()
    {
		ShopManager.PurchaseSelectedItem();
		// Runs after the purchase, so the skill point check inside sees the total already lowered.
		shopMan.TurnOnTut ();
    }
}
