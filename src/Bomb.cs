/*
 * A pooled bomb that explodes after the player's bomb timer expires. Each time it is enabled it
 * waits bombExplodeTime seconds, plays the blast sound, spawns an explosion collider carrying its
 * chargeMultiplier, and returns itself to the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bomb : MonoBehaviour
{
    [HideInInspector] public float chargeMultiplier;
    private void OnEnable()
    {
        StartCoroutine(BombTimer());
    }
    IEnumerator BombTimer()
    {
        yield return new WaitForSeconds(GameState.playerStats.bombExplodeTime);
        SFXHelper.PlaySFX(SFX.instance.bombBoom,.4f);
        //activate explosion
        PoolManager.Instance.SpawnBombCollider(transform.position,chargeMultiplier);

        // The pool is told about the despawn before the object is deactivated.
        PoolManager.Instance.DespawnBomb();
        gameObject.SetActive(false);
    }
}
