/*
 * An enemy that roams between random screen points. Each enable picks a destination and bursts at
 * hexRingSpeed for 1.3 seconds before dropping to its default speed. Coming within one collider
 * radius of the destination picks a new one, and death returns the enemy to the pool matching its
 * version.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HexRing : Enemy
{

    public float hexRingSpeed = 50;

    private CircleCollider2D thisCollider;
    private Vector2 goalPos;
    private float screenHeight;
    private float screenWidth;

    public override void Awake()
    {
        base.Awake();
        thisCollider = GetComponent<CircleCollider2D>();
    }

    public override void OnEnable()
    {
        base.OnEnable();

        // Runs on pooled re-enables and for instances placed active in the scene.
        if (!firstLoad || startsActive)
        {
            RandomizeDestination();
            speed = hexRingSpeed;
            StartCoroutine(SlowDown());
        }
    }
    public override void Start()
    {
        base.Start();
    }
    IEnumerator SlowDown()
    {
        yield return new WaitForSeconds(1.3f);
        speed = defaultSpeed;
    }
    void RandomizeDestination()
    {
        // X stays one radius short of the right edge; Y spans the full screen height.
        goalPos = new Vector2(Random.Range(0, Focus.screenWidth - thisCollider.radius), Random.Range(0, Focus.screenHeight));
    }
    public override void FixedUpdate()
    {
        if (GameState.isPaused)
            return;

        base.FixedUpdate();

        if (isActive)
        {
            // Within one radius, the goal counts as reached.
            if (Vector3.Distance(goalPos, thisTransform.position) >= thisCollider.radius)
            {
                var desiredVelocity = (Vector2)((Vector3)goalPos - thisTransform.position).normalized;

                // Velocity is set directly, so speed applies at once, with no acceleration.
                GetComponent<Rigidbody2D>().velocity = desiredVelocity * speed;
            }
            else
            {
                RandomizeDestination();
            }
        }
    }

    public override void Dead(bool silent)
    {
        // Instances placed active in the scene skip the pool.
        if (!startsActive)
        {
            switch (version)
            {
                case Version.one:
                    PoolManager.Instance.DespawnHexRing();
                    break;
                case Version.two:
                    PoolManager.Instance.DespawnHexRing2();
                    break;
                case Version.three:
                    PoolManager.Instance.DespawnHexRing3();
                    break;
            }
        }

        base.Dead(silent);
    }
}
