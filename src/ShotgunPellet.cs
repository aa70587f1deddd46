using UnityEngine;

public class ShotgunPellet : Bullet {

	public override void Awake ()
	{
		base.Awake ();
		// Speed is copied into bulletSpeed; reflected damage goes to the object tagged "Baws".
		dontPointToFocus = false;
		bulletSpeed = speed;
		reflectDmg.enemy = GameObject.FindGameObjectWithTag ("Baws").GetComponent<Bastion> ();
	}
	
	public override void Dead (bool silent)
	{
		PoolManager.Instance.DespawnShotgunBundle ();
		base.Dead (silent);
	}
}
