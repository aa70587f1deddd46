/*
 * Walker enemy that walks straight at the focus and then damages it at a fixed interval while
 * touching it. Each real spawn turns it to face the focus and resets its attack timer. Update
 * moves it forward along its local up axis until it is within reach and at full size. After that
 * it counts time and calls AttackFocus, which plays the hit effect and lowers player hp through
 * the focus shield.
 */
using UnityEngine;

public class Walker : Enemy {

    public float dmgPlayerFrequency = 1f;
    public ParticleSystem walkerParti;

    float hitFocusTimer;
    float minDistanceFromFocus;
    private CircleCollider2D thisCircleCollider;
    private float thisCircleCollRadius;

    public override void Awake()
    {
        base.Awake();
        walker = true;

        thisCircleCollider = GetComponent<CircleCollider2D>();
        // Reach is the sum of both radii, so it stops with the two colliders just touching.
        minDistanceFromFocus = thisCircleCollider.radius + focusColliderRadius;
    }

    public override void OnEnable()
    {
        base.OnEnable();

        if (!firstLoad || startsActive)
        {
            // Atan2 gives the angle from the x axis. Subtracting 90 degrees lines up the sprite's
            // up direction with the focus, which matches the Translate along Vector3.up in Update.
            float angle = Mathf.Atan2(Focus.focusPos.y - thisTransform.position.y, Focus.focusPos.x - thisTransform.position.x) * Mathf.Rad2Deg - 90f;
            thisTransform.localEulerAngles = new Vector3(0, 0, angle);

            hitFocusTimer = 0f;

            if (version != Enemy.Version.one)
            {
                thisSprite.color = new Color(thisSprite.color.r, thisSprite.color.g, thisSprite.color.b, 0.3f);
            }
        }
    }

    public override void Start()
    {
        base.Start();
        gameObject.SetActive(false);
    }

    public override void Dead(bool silent)
    {
        // Objects placed in the scene as active are not returned to a pool. Versions other than
        // one and two are not returned either.
        if (!startsActive)
        {
            switch (version)
            {
                case Enemy.Version.one:
                    PoolManager.Instance.DespawnWalker();
                    break;
                case Enemy.Version.two:
                    PoolManager.Instance.DespawnWalker2();
                    break;
                default:
                    break;
            }
        }
        base.Dead(silent);
        StopAllCoroutines();
    }

    public override void Update()
    {
        base.Update();

        // It moves only while it is outside reach minus a 1 unit margin and its sprite has reached
        // default size, so a walker that is still growing stays where it is.
        if (Vector3.Distance(Focus.focusPos, thisTransform.position) > minDistanceFromFocus - 1f && thisSprite.scale.x >= defaultSpriteSize.x)
        {
            thisTransform.Translate(Vector3.up * speed * Time.deltaTime);
        }

        else
        {
            hitFocusTimer += Time.deltaTime;


            if (!growing && !GameState.playerStats.focusDead)
            {
                if (bombStatus == false)
                {
                    if (hitFocusTimer >= dmgPlayerFrequency) AttackFocus();
                }
                else
                {
                    // While bombStatus is set the interval is stretched by slowPercentage. For
                    // example, a frequency of 1 with a slowPercentage of 0.5 attacks every 1.5
                    // seconds.
                    if (hitFocusTimer >= dmgPlayerFrequency + (dmgPlayerFrequency * GameState.playerStats.slowPercentage)) AttackFocus();
                }
            }
        }
    }

    void AttackFocus()
    {
        if (!walkerParti.gameObject.activeSelf)
        {
            walkerParti.gameObject.SetActive(true);
        }
        walkerParti.Play();
        SFXHelper.PlaySFX(SFX.instance.focusGotHit, 0.75f);
        // Sound and particles still play at zero hp, but damage is applied only while hp is above
        // zero.
        if (GameState.playerStats.hp > 0)
        {
            focusShield.AdjustPlayerstatsHp(-collideDamage);
        }
        hitFocusTimer = 0f;
    }
}
