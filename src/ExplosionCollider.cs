/*
 * A short-lived trigger area that the bomb spawns through PoolManager. Every bean it touches that
 * is not already heading to the focus is sent there. The area stays active for 0.1 seconds and
 * then despawns itself. The first activation of a freshly created instance only switches it off,
 * so a real blast starts only when the pool re-enables it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ExplosionCollider : MonoBehaviour
{
    [HideInInspector] public float chargeMultiplier;
    /// <summary>
    /// The wait is cached once in Awake and reused for every blast instead of being allocated per
    /// explosion.
    /// </summary>
    WaitForSeconds waitToExplode;
    bool firstLoad = true;
    private void Awake()
    {
        waitToExplode = new WaitForSeconds(.1f);
    }
    private void OnEnable()
    {
        // A player's bomb blast is scaled by bombArea; a MiniBoomer's (777) keeps the prefab's size.
        transform.localScale = chargeMultiplier == 777f ? Vector3.one : Vector3.one * GameState.playerStats.bombArea;
        // This is skipped on the very first enable, which happens before Start. Start then
        // deactivates the object, so no timer runs for that initial activation.
        if (!firstLoad)
        {
            StartCoroutine(ClearExplosion());
        }
    }
    private void Start()
    {
        if (firstLoad)
        {
            firstLoad = false;
            gameObject.SetActive(false);
        }
    }
    IEnumerator ClearExplosion()
    {
        yield return waitToExplode;
        PoolManager.Instance.DespawnBombCollider();
        gameObject.SetActive(false);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        //mimic bean explosion kill, send to focus
        if (other.GetComponent<Bean>() != null)
        {
            Bean tBean = other.GetComponent<Bean>();
            {
                // A bean that is already travelling to the focus is left alone, so GoToFocus runs
                // at most once per bean from this collider.
                if (tBean.sendToFocus == false)
                {
                    tBean.GoToFocus();
                }
            }
        }
    }
}
