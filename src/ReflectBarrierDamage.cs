/*
 * Passes barrier deflection damage on to the assigned enemy, but only if one is set and active.
 */
using UnityEngine;

public class ReflectBarrierDamage : MonoBehaviour {
	
	[HideInInspector]
	public Enemy enemy;
	public void HurtEnemy (float distance)
	{
		if (enemy != null) {
			if (enemy.gameObject.activeSelf) {
				enemy.TakeBarrierDeflectionDamage (distance);
			}
		}
	}
}
