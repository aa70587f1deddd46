/*
 * An enemy that periodically confuses the player. After a random 4–8 second wait it shows a
 * one-second warning, confuses for 2.2 seconds, then lifts the confusion, repeating while active.
 * While confusing, it becomes immune to several damage sources and drops to 1 hp, getting its
 * saved hp back afterwards. The player's confused flag is global, so a Muddler skips confusing
 * when another one already has.
 */
using UnityEngine;
using System.Collections;

public class Muddler : Enemy
{

    public ParticleSystem parti;
    public ParticleSystem warning;
    public GameObject focusConfuser;
    private int preConfuseHp;


    public override void Awake()
    {
        base.Awake();
    }

    public override void OnEnable()
    {

        base.OnEnable();

        if (!firstLoad || startsActive)
        {

            // Clears particles left playing from an earlier life of the pooled object.
            if (warning.isPlaying)
            {
                warning.Stop();
            }
            if (parti.isPlaying)
            {
                parti.Stop();
            }
        }
    }
    public override void GetSetUp()
    {
        base.GetSetUp();
        StartCoroutine(ConfusePlayer());
    }
    IEnumerator ConfusePlayer()
    {
        parti.transform.localPosition = Vector3.zero;
        warning.transform.localPosition = Vector3.zero;

        while (gameObject.activeSelf)
        {

            // The float overload gives any time from 4 to 8 seconds.
            float randoTime = Random.Range(4, 8f);
            yield return new WaitForSeconds(randoTime);
            SFXHelper.PlaySFX(SFX.instance.muddlerCharge, 0.3f);
            warning.Play();
            yield return new WaitForSeconds(1f);
            // Clearing also removes warning particles already emitted.
            warning.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
            if (!GameState.playerStats.confused)
            {
                DoConfuse();
            }

            yield return new WaitForSeconds(2.2f);

            StopConfuse();
        }
    }
    IEnumerator ShowConfusion()
    {
        // Two pop-ups, at 20 and 50 units above Focus, half a second apart.
        PoolManager.Instance.SpawnFocusDmgNum(Camera.main.WorldToViewportPoint(Focus.focusPos + Vector3.up * 20), -779, new Color32(173, 0, 168, 255));
        yield return new WaitForSeconds(0.5f);
        PoolManager.Instance.SpawnFocusDmgNum(Camera.main.WorldToViewportPoint(Focus.focusPos + Vector3.up * 50), -781, new Color32(0, 192, 255, 255));
    }

    void DoConfuse()
    {
        StartCoroutine(ShowConfusion());
        SFXHelper.PlaySFX(SFX.instance.muddling, 0.4f);
        immuneToOrbiter = true;
        immuneToBarrier = true;
        immuneToBomb = true;
        immuneToHarvester = true;
        immuneToFriendBullet = true;
        // Saved so StopConfuse can put hp back after the 1 hp window.
        preConfuseHp = hp;
        hp = 1;
        focusConfuser.transform.position = Focus.focusPos;
        GameState.playerStats.confused = true;
        parti.Play();
        focusConfuser.SetActive(true);
    }

    IEnumerator RemoveConfusion()
    {
        PoolManager.Instance.SpawnFocusDmgNum(Camera.main.WorldToViewportPoint(Focus.focusPos + Vector3.up * 20), -780, new Color32(0, 192, 255, 255));
        yield return new WaitForSeconds(0.5f);
        PoolManager.Instance.SpawnFocusDmgNum(Camera.main.WorldToViewportPoint(Focus.focusPos + Vector3.up * 50), -782, new Color32(173, 0, 168, 255));
    }
    void StopConfuse()
    {
        StartCoroutine(RemoveConfusion());
        immuneToOrbiter = false;
        immuneToBarrier = false;
        immuneToBomb = false;
        immuneToHarvester = false;
        immuneToFriendBullet = false;
        // Only the Muddler whose confuser is up set its hp to 1 in DoConfuse.
        if (focusConfuser.activeSelf)
        {
            hp = preConfuseHp;
        }
        // Clears the shared flag even when this Muddler did not set it.
        GameState.playerStats.confused = false;
        parti.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        focusConfuser.SetActive(false);
    }

    public override void Dead(bool silent)
    {
        PoolManager.Instance.DespawnMuddler();
        // Lifts any active confusion so the player is not left confused after this Muddler dies.
        StopConfuse();
        // Stops the loop so no later confusion starts.
        StopAllCoroutines();
        base.Dead(silent);
    }
}
