/*
 * Weenus enemy that fires bursts of bullets and hardens while being hit. Every tap or swipe hit,
 * and every barrierDmgFrequency seconds of swipe contact, lowers adjustDamageByThisPercent by 0.1
 * and shrinks the sprite. Update restores 0.1 every half second until the value is back at 1,
 * growing the sprite again each time. increment tracks how many steps it currently sits below its
 * default scale.
 */
using UnityEngine;
using System.Collections;

public class Weenus : Enemy {

    private float xScaleChange;
    private float yScaleChange;
    private float decrementAmount = 0.1f;
    private Vector2 defaultScale;
    private int increment;

    public GameObject bullet;
    public int bulletDamage = 2;
    public float bulletSpeed = 100f;
    private float barrierHitTimer;
    private float decreaseDefenseTimerMax = 0.5f;
    private float decreaseDefenseTimer;

    public override void Awake()
    {
        base.Awake();
        defaultScale = thisSprite.scale;
        // Each defense step removes 5% of the default scale, half of decrementAmount. Ten hits
        // take the multiplier to 0 and the sprite to half size.
        xScaleChange = thisSprite.scale.x * decrementAmount * 0.5f;
        yScaleChange = thisSprite.scale.y * decrementAmount * 0.5f;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        if (!firstLoad || startsActive)
        {
            increment = 0;
        }
    }

    public override void GetSetUp()
    {
        base.GetSetUp();
        // Firing starts from GetSetUp, not from OnEnable.
        StartCoroutine(SpawnBullet());
    }

    void IncreaseDefense()
    {
        // Once the multiplier reaches 0, further hits no longer change it or the scale.
        if (adjustDamageByThisPercent > 0)
        {
            adjustDamageByThisPercent -= decrementAmount;
            adjustDamageByThisPercent = Mathf.Clamp(adjustDamageByThisPercent, 0, 1);
            increment++;


            thisSprite.scale = new Vector2(defaultScale.x - (xScaleChange * increment), defaultScale.y - (yScaleChange * increment));

            // Only the x component is checked, and when it is below zero both axes are zeroed.
            if(thisSprite.scale.x < 0)
            {
                thisSprite.scale = Vector2.zero;
            }
        }
    }

    IEnumerator SpawnBullet()
    {
        while (gameObject.activeSelf)
        {
            // Three shots 3 seconds apart, then a 5 second pause, which gives a 14 second cycle.
            for (int i = 0; i < 3; i++)
            {
                yield return new WaitForSeconds(3f);
                PoolManager.Instance.SpawnWeenusBullet(transform.position, this, bulletDamage, bulletSpeed, false);
                SFXHelper.PlaySFX(SFX.instance.weenusShot, 0.5f);
            }
            yield return new WaitForSeconds(5f);
        }
    }

    public override void Update()
    {
        base.Update();

        if (adjustDamageByThisPercent < 1)
        {
            // The timer keeps running across hits. For example, a hit at 0.9 is restored to 1.0 by
            // the next half-second tick, which also decrements increment to bring the scale back.
            decreaseDefenseTimer += Time.deltaTime;

            if (decreaseDefenseTimer >= decreaseDefenseTimerMax)
            {
                increment--;

                adjustDamageByThisPercent += decrementAmount;
                thisSprite.scale = new Vector2(defaultScale.x - (xScaleChange * increment), defaultScale.y - (yScaleChange * increment));
                decreaseDefenseTimer = 0f;
            }

            if (adjustDamageByThisPercent > 1f)
            {
                adjustDamageByThisPercent = 1f;
                decreaseDefenseTimer = 0f;
            }
        }
    }

    public override void Dead(bool silent)
    {
        PoolManager.Instance.DespawnWeenus();
        base.Dead(silent);
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        // Defense is raised before the base trigger handling runs, so the damage from this same
        // hit already uses the lowered multiplier.
        if (other.GetComponent<TapCollider>() != null)
        {
            IncreaseDefense();
        }

        if (other.GetComponent<SwipeCollider>() != null)
        {
            IncreaseDefense();
        }

        base.OnTriggerEnter2D(other);
    }

    public override void OnTriggerStay2D(Collider2D other)
    {
        if (other.GetComponent<SwipeCollider>() != null)
        {
            barrierHitTimer += Time.deltaTime;

            if (barrierHitTimer >= GameState.playerStats.barrierDmgFrequency)
            {
                IncreaseDefense();
                barrierHitTimer = 0f;
            }
        }
        base.OnTriggerStay2D(other);
    }
}
