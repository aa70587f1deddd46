/*
 * Switches the HUD between limiting the player to one skill (bomb, tap or barrier) and restoring
 * all three. Each limit method plays the locked sound and replays that skill's alpha tween from
 * the start. It then sets TouchManager's three static disable flags so only that skill stays
 * usable, and shows only its indicator. UnlockSkills clears all three flags, hides the three
 * indicators and shows restored without a sound. Awake caches a TweenAlpha from each of the four
 * objects, so each needs one.
 */
using UnityEngine;

public class SkillLockManager : MonoBehaviour 
{
	public GameObject bomb;
	public GameObject tap;
	public GameObject barrier;
	public GameObject restored;
	private TweenAlpha aTweenBomb;
	private TweenAlpha aTweenTap;
	private TweenAlpha aTweenBarrier;
	private TweenAlpha aRestore;

	void Awake ()
	{
		aTweenBomb = bomb.GetComponent<TweenAlpha> ();
		aTweenTap = tap.GetComponent<TweenAlpha> ();
		aTweenBarrier = barrier.GetComponent<TweenAlpha> ();
		aRestore = restored.GetComponent<TweenAlpha> ();
	}
	public void BombOnly()
	{
		SFXHelper.PlaySFX(SFX.instance.skillLocked, 0.5f);
		// Resetting first makes a repeated call replay the fade from its start.
		aTweenBomb.ResetToBeginning ();
		aTweenBomb.PlayForward ();

		//Toggle off Hud
		TouchManager.tapDisabled = true;
		TouchManager.barrierDisabled = true;
		TouchManager.bombDisabled = false;

		// The activeSelf checks only skip SetActive calls that would change nothing.
		if (!bomb.activeSelf)
		{
			bomb.SetActive (true);
		}
		if (tap.activeSelf)
		{
			tap.SetActive (false);
		}
		if (barrier.activeSelf)
		{
			barrier.SetActive (false );
		}
	}
	public void TapOnly()
	{
		SFXHelper.PlaySFX(SFX.instance.skillLocked, 0.5f);
		aTweenTap.ResetToBeginning ();
		aTweenTap.PlayForward ();

		//Toggle off Hud
		TouchManager.barrierDisabled = true;
		TouchManager.bombDisabled = true;
		TouchManager.tapDisabled = false;

		if (bomb.activeSelf)
		{
			bomb.SetActive (false);
		}
		if (!tap.activeSelf)
		{
			tap.SetActive (true);
		}
		if (barrier.activeSelf)
		{
			barrier.SetActive (false );
		}
	}
	public void BarrierOnly()
	{
		SFXHelper.PlaySFX(SFX.instance.skillLocked, 0.5f);
		aTweenBarrier.ResetToBeginning ();
		aTweenBarrier.PlayForward ();

		//Toggle off Hud
		TouchManager.tapDisabled = true;
		TouchManager.bombDisabled = true;
		TouchManager.barrierDisabled = false;

		if (bomb.activeSelf)
		{
			bomb.SetActive (false);
		}
		if (tap.activeSelf)
		{
			tap.SetActive (false);
		}
		if (!barrier.activeSelf)
		{
			barrier.SetActive (true );
		}
	}
	public void UnlockSkills()
	{
		aRestore.ResetToBeginning ();
		aRestore.PlayForward ();

		TouchManager.tapDisabled = false;
		TouchManager.barrierDisabled = false;
		TouchManager.bombDisabled = false;

		if (bomb.activeSelf)
		{
			bomb.SetActive (false);
		}
		if (tap.activeSelf)
		{
			tap.SetActive (false);
		}
		if (barrier.activeSelf)
		{
			barrier.SetActive (false);
		}
		if (!restored.activeSelf)
		{
			restored.SetActive (true);
		}
	}
}
