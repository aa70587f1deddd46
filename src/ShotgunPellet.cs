using UnityEngine;

public class ShotgunPellet : Bullet {

	public override void Awake ()
	{
		base.Awake ();
		// Speed is copied into bulletSpeed; reflected damage goes to the object tagged "Baws". The
		// bundle aims the pellet, its child, at the focus.
		dontPointToFocus = true;
		bulletSpeed = speed;
		reflectDmg.enemy = GameObject.FindGameObjectWithTag ("Baws").GetComponent<Bastion> ();
	}
	
	public override void Dead (bool silent)
	{
		PoolManager.Instance.DespawnShotgunBundle ();
		base.Dead (silent);
	}
}
