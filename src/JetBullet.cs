/*
 * A pooled enemy bullet that flattens its depth on reuse and, on death, returns to the pool for
 * its version.
 */
using UnityEngine;

public class JetBullet : Bullet
{
    PolygonCollider2D polyCol;

	// Use this for initialization
	public override void Start()
	{
        base.Start();
    }
    public override void OnEnable()
    {
        base.OnEnable();
        if (!firstLoad)
        {
            // Only local z is zeroed; x and y are left as the spawner set them.
            thisTransform.localPosition = new Vector3(thisTransform.localPosition.x, thisTransform.localPosition.y, 0);
        }
    }

    public override void Dead(bool silent)
    {
        switch (version)
        {
            case Version.one:
                PoolManager.Instance.DespawnJetBullet();
                break;
            case Version.two:
                PoolManager.Instance.DespawnJetBullet2();
                break;
            case Version.three:
                PoolManager.Instance.DespawnJetBullet3();
                break;
        }

        base.Dead(silent);
    }
}
