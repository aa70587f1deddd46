using UnityEngine;

/// <summary>
/// Holds every sound effect clip, set in the Inspector. It sits on the MusicThing object, which
/// survives scene loads, and is reached through instance.
/// </summary>
public class SFX : MonoBehaviour {

	public static SFX instance;

	//Player
	public AudioClip tap1, tap2, tap3, tap4, tapRecharge, charge, sear, immune, cantUseSkill, skillLocked;
	public AudioClip barrier, barrierCrumble, barrierFailed, barrierStart;
	public AudioClip bombBoom, bombPowerup, bombSet;
	public AudioClip combo, comboEnd, friendBulletHit, harvesterHit;

	//Focus
	public AudioClip focusExplosion, focusGotHit, cancel, success, drainFocus;

	//Enemies
	public AudioClip enemyExplosion, bust, bouncerBounce, bubbleActivate, bubbleAppears, bubbleEnd, chargerCharging, chargerFiring,
		electricBarrierUp, electricChargeUp, jetCharge, jetShoot, muddlerCharge, muddling, rapidShoot, rotatorShot, shootHealBullet,
		teleport, triggerBoomer, weenusShot, fireSinewaveBullet, x;

	//Bosses
	public AudioClip bawsBombDrop, bawsSummon, circleAttack, correct, orderOrbFlash, orderOrbShieldDrops, shotgunShoot,
		splitterShieldBreaks, splitterStunned, tossOut, wallsSpawn, lastBoss;

	//Menus
	public AudioClip levelLoad, loadLevel, pause, positive, pulse, snap, storeBuy, storeSelect, victory;

	void Awake() {
		instance = this;
	}
}
