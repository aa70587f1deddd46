/*
 * Runs a boss fight that switches between two phases. In the first phase it activates the
 * resistance orbs and spawns baddies for each orb still alive, and it is stunned once the orb
 * count falls to zero through Orb.OnOrbDeath. In the second phase it sends out a health-scaled set
 * of order orbs to spread-out spots, flashes them one by one to show an order, then drops their
 * shields. Killing them in that order, reported through OrderOrb.OnOrderOrbDeath, deals 100 damage
 * and stuns the boss, while a wrong kill hurts the player and relaunches them. An 8-second stun
 * stops the spawner coroutines and then calls PickPattern for the next phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Orber : Boss {

	public Orb[] orbs;
	public OrderOrb[] orderOrbs;
	/// <summary>
	/// Holds the launch order, which is also the kill order the player must follow; correctOrbIndex
	/// points into it.
	/// </summary>
	private List<OrderOrb> orderOrbsToSendOut = new List<OrderOrb>();
	/// <summary>
	/// Goals already given out during this launch, so a new orb can be kept more than 125 units
	/// from all of them.
	/// </summary>
	private List<Vector2> orderOrbGoalPositions = new List<Vector2>();

	private IEnumerator pattern1;
	private IEnumerator pattern2;

    private Rotate rotate;
    private float defaultRotateSpeed;

	public GameObject shield;

	/// <summary>
	/// Index in orderOrbsToSendOut of the next orb that must die.
	/// </summary>
	private int correctOrbIndex;

	public ParticleSystem warningParticle;

	public override void Awake ()
	{
		base.Awake ();
        rotate = GetComponent<Rotate>();
        defaultRotateSpeed = rotate.speed;
        // The iterators are made once here, and later StartCoroutine and StopCoroutine calls reuse
        // these same instances.
        pattern1 = SpawnResistOrbsBaddies();
		pattern2 = SpawnOrderOrbsBaddies();
		correctOrbIndex = 0;
	}

	public override void OnEnable ()
	{
		base.OnEnable ();
		correctOrbIndex = 0;
		orderOrbsToSendOut.Clear ();
		orderOrbGoalPositions.Clear ();

		// Subscribing here and unsubscribing in OnDisable means the handlers only run while the
		// boss is enabled.
		Orb.OnOrbDeath += CheckOrbs;
		OrderOrb.OnOrderOrbDeath += CheckIfRecallOrderOrbs;
	}

	public override void OnDisable ()
	{
		orderOrbsToSendOut.Clear ();
		orderOrbGoalPositions.Clear ();

		Orb.OnOrbDeath -= CheckOrbs;
		OrderOrb.OnOrderOrbDeath -= CheckIfRecallOrderOrbs;

		base.OnDisable ();
	}

	public override void Start ()
	{
		base.Start ();
		if (!firstLoad || startsActive) {
			PickPattern ();
		}
	}

	private bool patternToChoose;

	private void PickPattern ()
	{
		// The flag flips on every call, so the first call gives pattern 1, the next gives pattern
		// 2, and so on.
		patternToChoose = !patternToChoose;
		if (patternToChoose) {
			StartCoroutine (Reappear (2, new Vector2 (200, 75)));
			SetInvulnerable ();
			ResistanceOrbs ();
			// pattern is set before the spawner starts, because each spawn loop runs only while
			// pattern equals its own number.
			pattern = 1;
			StartCoroutine (pattern1);
		} else {
			StartCoroutine (Reappear (2, new Vector2 (200, 75)));
			pattern = 2;
			StartCoroutine (pattern2);
			StartCoroutine (LaunchOrderOrbs (3));
			SetInvulnerable ();
		}
	}

	private IEnumerator LaunchOrderOrbs (float waitTime)
	{
		orderOrbsToSendOut.Clear ();
		orderOrbGoalPositions.Clear ();
		correctOrbIndex = 0;

		yield return new WaitForSeconds (1);

		SFXHelper.PlaySFX (SFX.instance.charge, 0.75f);
		warningParticle.gameObject.SetActive (true);

		yield return new WaitForSeconds (waitTime);

		warningParticle.gameObject.SetActive (false);
		SFXHelper.PlaySFX (SFX.instance.tossOut, 0.75f);

		// The result is used as a prefix length of orderOrbs, so it must not exceed
		// orderOrbs.Length.
		int orderOrbsNumber = SpawnByPercentageOfHealth (6, 3);

		for (int i = 0; i < orderOrbsNumber; i++) {
			orderOrbsToSendOut.Add (orderOrbs [i]);
		}

		foreach (OrderOrb orb in orderOrbsToSendOut) {
			orb.gameObject.SetActive (true);
			orb.flash.StopFlashing ();
			orb.StartGoToLocation ();
			CheckPositionOfAllOtherOrderOrbs (orb);
		}

		yield return new WaitForSeconds (1);

		// Flashes one orb every 0.45 s to show the order; an orb that is already inactive is
		// skipped, but its wait still happens.
		foreach (OrderOrb orb in orderOrbsToSendOut) {
			if (orb.gameObject.activeSelf) {
				orb.FlashColors ();
			}
			yield return new WaitForSeconds (0.45f);
		}

		// Shields drop in the same order, 0.4 s apart, which is when the orbs become killable.
		foreach (OrderOrb orb in orderOrbsToSendOut) {
			orb.DropImmunity ();
			SFXHelper.PlaySFX (SFX.instance.orderOrbShieldDrops, 0.5f);
			yield return new WaitForSeconds (0.4f);
		}
	}

	private void CheckPositionOfAllOtherOrderOrbs (OrderOrb orb)
	{
		//If this is the first one,just add it to the list
		if (orderOrbGoalPositions.Count == 0) {
			orderOrbGoalPositions.Add (orb.goalPos);
			return;
		}

		//Check all positions in list
		foreach (Vector2 pos in orderOrbGoalPositions) {
			if (Vector2.Distance (orb.goalPos, pos) <= 125) {
				orb.StartGoToLocation ();
				CheckPositionOfAllOtherOrderOrbs (orb);
				break;	//QUIT out because this orb is too close to others
			}
		}

		orderOrbGoalPositions.Add (orb.goalPos);
	}

	private void CheckIfRecallOrderOrbs (OrderOrb orderOrb)
	{
		// Example: launch order A, B, C. Killing A and then B moves the index to 2, and killing C
		// makes it 3, which equals Count and stuns the boss. Killing B first takes the else
		// branch.
		if (orderOrb == orderOrbsToSendOut [correctOrbIndex]) {
			SFXHelper.PlaySFX (SFX.instance.correct, 0.25f);
			correctOrbIndex += 1;
			if (correctOrbIndex == orderOrbsToSendOut.Count) {
				//Orb has been killed in order
				int orderedKillDamage = 100;
				AdjustHealth (-orderedKillDamage);
				DmgNumbers (orderedKillDamage, Color.yellow);
				ComboDamageText.killsInCombo += orderedKillDamage;
				shake.Shaker (1 + ComboDamageText.damageMultiplier);
				SFXHelper.PlaySFX (SFX.instance.barrier, 0.2f);
				SetVulnerable ();
				StartCoroutine (StunTimer (8));
			}
		} else {
		//Orb has been killed out of order
			SFXHelper.PlaySFX (SFX.instance.barrierFailed, 0.2f);
			// The player only takes the collision damage while their hp is above zero.
			if (GameState.playerStats.hp > 0)
				focusShield.AdjustPlayerstatsHp (-collideDamage);
			RelaunchOrderOrbs ();
		}
	}

	private void RelaunchOrderOrbs ()
	{
		SFXHelper.PlaySFX (SFX.instance.x, 1);
		foreach (OrderOrb orb in orderOrbsToSendOut) {
			if (orb.gameObject.activeSelf) {
				// Stops every coroutine on the boss, including the launch sequence and the baddie
				// spawner, as soon as any sent orb is still active.
				StopAllCoroutines ();
				orb.StopAllCoroutines ();
				orb.flash.StopFlashing ();
				orb.Recall ();
			}
		}
		orderOrbGoalPositions.Clear ();
		// LaunchOrderOrbs clears both lists and the index again, so the new launch starts a fresh
		// order.
		StartCoroutine (LaunchOrderOrbs (3));
	}

	private void ResistanceOrbs ()
	{
		foreach (Orb orb in orbs) {
			orb.gameObject.SetActive (true);
		}
	}

	private IEnumerator SpawnResistOrbsBaddies ()
	{
		// Checked only once per 15-second cycle, so the loop ends at the first check after pattern
		// changes.
		while (pattern == 1) {
			//send baddies every 15 seconds per orb
			if (orbs [0].gameObject.activeSelf) {
				seqWave.Spawn (SpawnManager.EnemyName.swarm, SpawnByPercentageOfHealth (2, 1));
			}
			if (orbs [1].gameObject.activeSelf) {
				seqWave.Spawn (SpawnManager.EnemyName.jet2, 1);
			}
			if (orbs [2].gameObject.activeSelf) {
				seqWave.Spawn (SpawnManager.EnemyName.bouncer, SpawnByPercentageOfHealth (6, 2));
			}

			yield return new WaitForSeconds (15);
        }
	}

	private IEnumerator SpawnOrderOrbsBaddies ()
	{
		while (pattern == 2) {
			//send baddies every 15 seconds
			seqWave.Spawn (SpawnManager.EnemyName.hex2, SpawnByPercentageOfHealth (8, 1));
			// The integer overload of Random.Range excludes its maximum, so this spawns between 0
			// and one less than that value of walkers.
			seqWave.Spawn (SpawnManager.EnemyName.walker, UnityEngine.Random.Range (0, SpawnByPercentageOfHealth (4, 2)));
			seqWave.Spawn (SpawnManager.EnemyName.bouncer, SpawnByPercentageOfHealth (10, 2));

            yield return new WaitForSeconds(15);
        }
	}

	private IEnumerator StunTimer (float stunTime)
	{
		SFXHelper.PlaySFX (SFX.instance.bust, 0.75f);
        rotate.speed = 5;
        // Setting pattern to 0 ends both spawn loops, and the StopCoroutine calls below end them
        // at once.
        pattern = 0;
		StopCoroutine (pattern1);
		StopCoroutine (pattern2);
		StartTimerBar (stunTime);
		yield return new WaitForSeconds (stunTime);
        Disappear();
        rotate.speed = defaultRotateSpeed;
		PickPattern ();
	}

	private void SetVulnerable ()
	{
		shield.SetActive (false);
		immuneToTap = false;
		immuneToOrbiter = false;
		immuneToHarvester = false;
		immuneToFriendBullet = false;
		immuneToBomb = false;
		immuneToBarrier = false;

	}

	private void SetInvulnerable ()
	{
		shield.SetActive (true);
		immuneToTap = true;
		immuneToOrbiter = true;
		immuneToHarvester = true;
		immuneToFriendBullet = true;
		immuneToBomb = true;
		immuneToBarrier = true;

	}

	private void CheckOrbs ()
	{
		// The count starts at Length minus one and loses one for each inactive orb. With 3 orbs it
		// reaches 0, and the stun begins, once two are inactive.
		int activeOrbs = orbs.Length - 1;
		foreach (Orb orb in orbs) {
			if (!orb.gameObject.activeSelf) {
				activeOrbs -= 1;
			}
		}

		if (activeOrbs <= 0) {
			SetVulnerable ();
			StartCoroutine (StunTimer (8));
		}

	}

	public override void Dead (bool silent)
	{
		if (warningParticle.gameObject.activeSelf) {
			warningParticle.gameObject.SetActive (false);
		}
        // Both loops are stopped and the shared lists are cleared before base.Dead runs.
        pattern = 0;
		StopCoroutine (pattern1);
		StopCoroutine (pattern2);
		orderOrbsToSendOut.Clear ();
		orderOrbGoalPositions.Clear ();
		bawsHPslider.gameObject.SetActive (false);
		
		base.Dead (silent);
	}

}
