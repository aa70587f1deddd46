/*
 * Damage-taking child of a wall bouncer, built on Bullet. It is made vulnerable to bombs on first
 * load and keeps a reference to its parent bouncer. On death it returns the bouncer to its
 * versioned pool.
 */
using UnityEngine;

public class WallBouncerTrigger : Bullet {

    GameObject parentObject;

    public override void OnEnable()
    {
        if (firstLoad)
        {
            immuneToBomb = false;
        }
        base.OnEnable();
        parentObject = transform.parent.gameObject;
    }

    /// <summary>
    /// Only versions one and two have a pool call. The base death always runs as non-silent.
    /// </summary>
    public override void Dead(bool silent)
    {
        switch (version)
        {
            case Enemy.Version.one:
                PoolManager.Instance.DespawnBouncer();
                break;
            case Enemy.Version.two:
                PoolManager.Instance.DespawnBouncer2();
                break;
            default:
                break;
        }

        base.Dead(false);
        parentObject.SetActive(silent);
    }
}
