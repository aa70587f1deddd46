using UnityEngine;

public class BarrierFuelLabel : MonoBehaviour {
    private UILabel lbl;

	// Use this for initialization
	void Start () {
        lbl = this.GetComponent<UILabel>();
    }
	
	// Update is called once per frame
	void Update () {
        // Shows the raw float, so recharge fractions appear as decimals.
        lbl.text = "Barrier: " + TouchManager.barrierFuel;
	}
}
