/*
 * An enemy that flies to a random attack point, turns to face Focus, fires a three-shot volley
 * containing one heal bullet, then fades out and dies. A delegate chain drives these stages from
 * FixedUpdate, and each stage swaps itself for the next once its goal is met. The last stage hands
 * over to coroutines, and enabling resets the chain to the first stage.
 */
using UnityEngine;
using System.Collections;

public class Medic : Enemy
{

    public Transform bulletSpawnPoint;
    public GameObject healBullet;
    public ParticleSystem chargicle;
    public int bulletDamage = 4;
    public float bulletSpeed = 180f;


    private Vector2 attackPosition;
    private CircleCollider2D thisCollider;
    private BehaviorDelegate behaviorDelegate;
    private Quaternion goalRotation;
    private float rotationSpeed = 4f;
    private bool firedHeal;

    /// <summary>
    /// Stages hand over by removing themselves with -= and adding the next with +=.
    /// </summary>
    private delegate void BehaviorDelegate();


    public override void Awake()
	{
        base.Awake();
        thisCollider = GetComponent<CircleCollider2D>();
    }
    public override void OnEnable()
	{
        base.OnEnable();

        if (!firstLoad || startsActive)
        {

            // Clears a volley or fade left over from an earlier life.
            StopAllCoroutines();
            ableToFlash = false;
            attackPosition = GetRandomAttackPosition(0, 0);
            // Plain assignment discards any stage left over from before.
            behaviorDelegate = GetInPosition;
        }
    }

    public override void Start()
    {
        base.Start();
    }
    public override void Update()
    {
        base.Update();
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();
        if (GameState.isPaused)
            return;

        if (behaviorDelegate != null)
        {
            behaviorDelegate();
        }
    }


    void GetInPosition()
    {
        // The arrival threshold is two collider radii.
        if (Vector3.Distance(attackPosition, thisTransform.position) >= thisCollider.radius * 2)
        {
            // It moves along its own up axis while turning, so its path curves toward the point.
            thisTransform.Translate(Vector3.up * speed * Time.deltaTime);
            var rotation = Mathf.Atan2(attackPosition.y - thisTransform.position.y, attackPosition.x - thisTransform.position.x) * Mathf.Rad2Deg - 90;
            Quaternion target = Quaternion.Euler(0, 0, rotation);
            thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation, target, Time.deltaTime * rotationSpeed);
        }
        else
        {
            behaviorDelegate -= GetInPosition;
            behaviorDelegate += RotateToFaceFocus;
        }
    }

    void RotateToFaceFocus()
    {
        if (!chargicle.isPlaying)
        {
            chargicle.Play();
            SFXHelper.PlaySFX(SFX.instance.jetCharge, 0.35f);
        }
        // Compared against the goal from the previous frame; handover happens once the remaining
        // turn is under 0.03 degrees.
        float angle = Quaternion.Angle(thisTransform.rotation, goalRotation);
        if (angle >= 0.03f)
        {
            var rotation = Mathf.Atan2(Focus.focusPos.y - thisTransform.position.y, Focus.focusPos.x - thisTransform.position.x) * Mathf.Rad2Deg - 90;
            goalRotation = Quaternion.Euler(0, 0, rotation);
            thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation, goalRotation, Time.deltaTime * 4f); // speed
        }
        else
        {
            behaviorDelegate -= RotateToFaceFocus;
            behaviorDelegate += AttackFocus;
        }
    }

    void AttackFocus()
    {
        StartCoroutine(FireBullet());
        // Removing itself ensures the volley starts only once.
        behaviorDelegate -= AttackFocus;
    }

    void FireRandomBullet()
    {
        // Integer Range excludes 4, giving 1, 2 or 3, so a heal has a one-in-three chance.
        int rando = Random.Range(1, 4);
        if (firedHeal)
            rando = 2;

        if(rando == 1)
        {
            FireHealBullet();
            firedHeal = true;
        }
        else
        {
            SFXHelper.PlaySFX(SFX.instance.jetShoot, 0.25f);
            PoolManager.Instance.SpawnBullet(bulletSpawnPoint.position, this, bulletDamage, bulletSpeed, false);
        }
    }
    void FireHealBullet()
    {
        SFXHelper.PlaySFX(SFX.instance.shootHealBullet, 0.5f);
        PoolManager.Instance.SpawnHealBullet(bulletSpawnPoint.position);
    }

    /// <summary>
    /// The first shot heals with chance 1/3, and the second is forced normal if it did. The third
    /// heals if none has yet; otherwise FireRandomBullet is forced to a normal shot. Each volley
    /// therefore holds exactly one heal.
    /// </summary>
    IEnumerator FireBullet()
    {
        chargicle.Stop();
        yield return new WaitForSeconds(0.25f);
        firedHeal = false;
        chargicle.Stop();
        FireRandomBullet();
        yield return new WaitForSeconds(1f);
        FireRandomBullet();
        yield return new WaitForSeconds(1f);
        if (!firedHeal)
        {
            FireHealBullet();
        }
        else
        {
            FireRandomBullet();
        }
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        ableToFlash = false;
        // Alpha approaches zero ever more slowly, so the loop stops at 0.17.
        while (thisSprite.color.a > 0.17f)
        {
            thisSprite.color = Color.Lerp(thisSprite.color, Color.clear, Time.deltaTime);
            yield return null;
        }
        // Moved far off-screen before Dead is called.
        thisTransform.position = new Vector2(10000, 10000);
        Dead(false);
    }


    public override void Dead(bool silent)
    {
        PoolManager.Instance.DespawnMedic();
        base.Dead(silent);
    }
}
