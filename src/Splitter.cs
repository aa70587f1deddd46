/*
 * Shared base for the splitter phases: on enable it waits delayTime, reappears and shows the HP
 * slider 1.2 seconds later, it offers an hp-driven sigmoid scale for attack tuning, and on death
 * versions one and two activate the next phase.
 */
using UnityEngine;
using System.Collections;

public class Splitter : Boss {
	public GameObject nextSplitter;
	public float delayTime = 2f;

	public override void OnEnable() {
		base.OnEnable();
		StartCoroutine(DelayAppearance(delayTime));
	}

	IEnumerator DelayAppearance(float time) {
		yield return new WaitForSeconds(time);
		StartCoroutine(Reappear(1.0f, Vector2.zero));
		StartCoroutine (SetHPSliderActive ());
	}

	protected IEnumerator SetHPSliderActive() {
		yield return new WaitForSeconds (1.2f);
		if (!bawsHPslider.gameObject.activeSelf) {
			bawsHPslider.gameObject.SetActive(true);
		}
	}

	public float ScaleBasedOnHp(float startScale, float largestScale) {
		// A sigmoid of the hp fraction (about 0.82 at full hp, 0.5 at two-thirds, 0.05 at zero)
		// sets how far the lerp moves from largestScale toward startScale, so ScaleBasedOnHp(1.5,
		// 0.75) runs from about 1.36 down to about 0.79.
		float percentage = (float)hp/maxHp;
		return Mathf.Lerp(largestScale, startScale,SigmoidScale(percentage));
	}

	private float SigmoidScale(float percentage) {
		float a = 3f;
		float b = 1.5f;
		return 1/(1+Mathf.Exp(-a*(b*percentage - 1)));
	}

	private void TestSigmoid() {
		float testNum = 0f;
		for (int i = 0; i < 16; i++) {
			print (i + ": " + SigmoidScale (testNum));
			testNum += 0.1f;
		}

	}

	public override void Update() {
		base.Update();

		if (Input.GetKeyDown (KeyCode.Y) && GameState.playerStats.debugModeOn) {
			hp = -1;
		}
	}

	public override void Dead(bool silent) {
		// Stops the appearance and slider coroutines, and any a subclass started on this
		// component, before the next phase is switched on.
		StopAllCoroutines();
		switch (version) {
		case (Version.one):
			nextSplitter.SetActive(true);
			break;
		case (Version.two):
			nextSplitter.SetActive(true);
			break;
		case (Version.three):
			break;
		default:
			break;
		} 
		base.Dead(silent);

	}
}
