/*
 * Bullet whose speed grows by 20% every 0.1 s while it is active and which moves forward by speed
 * per second. Reflected damage goes to the Bastion on the object tagged "Baws".
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class SpeedupBullet : Bullet {

    override public void Awake() {
        base.Awake();
        reflectDmg.enemy = GameObject.FindGameObjectWithTag("Baws").GetComponent<Bastion>();
    }

    override public void OnEnable() {
        base.OnEnable();
		if (!firstLoad || startsActive) {
			StartCoroutine (SpeedUp ());
		}
    }

    IEnumerator SpeedUp() {
        while (gameObject.activeSelf) {
            // The growth compounds, so after 1 s the speed is 1.2 to the power 10, about 6.2 times
            // its starting value.
            speed += speed * .2f;
            yield return new WaitForSeconds(0.1f);   
        }
    }

	public override void Update ()
	{
		base.Update ();
		thisTransform.Translate(Vector3.up * speed * Time.deltaTime);
	}

    override public void Dead(bool silent) {
        // Stops the speed-up loop before the bullet goes back to the pool.
        StopAllCoroutines();
        PoolManager.Instance.DespawnSpeedupBullet();
        base.Dead(silent);
   	}
}
