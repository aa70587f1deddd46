/*
 * A wall enemy that returns to its spawn point and turns toward Focus each time it is enabled. It
 * is then pulled toward Focus every physics step, and taps push it back.
 */
using UnityEngine;

public class EvilWall : Enemy {
    
    
    public Splitter1 splitter;
    /// <summary>
    /// Static, so every EvilWall shares one charge speed.
    /// </summary>
    public new static float chargeSpeed = 0;


    private Vector2 direction;
    private Rigidbody2D rigi;
    private Vector2 startPosition;


    public override void Awake()
    {
        base.Awake();
        rigi = GetComponent<Rigidbody2D>();
        startPosition = transform.position;
    }

    public override void OnEnable()
    {
        base.OnEnable();
        transform.position = startPosition;
        var vectorToTarget = Focus.focusPos - transform.position;
        vectorToTarget.Normalize();
        var angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    public override void FixedUpdate()
    {
        base.FixedUpdate();

        direction = (Focus.focusPos - transform.position).normalized;
        // The direction is recomputed each step, so the wall keeps tracking a moving Focus.
        rigi.velocity = direction * chargeSpeed * Time.deltaTime;
    }

    public override void Dead(bool silent)
    {
        base.Dead(false);
        hp = -1;
        splitter.CheckForWalls();
        gameObject.SetActive(silent);
    }

    public override void TakeTapDamage()
    {
        base.TakeTapDamage();

        float TapKnockbackLinear = CalcMeleeSpeedFromDistance(CalcDistanceFromFocus(transform.position));
        float Mult = 175000 * TapKnockbackLinear;
        // Subtracting from zero negates the toward-Focus direction; the force is 175000 times the
        // distance-based factor.
        var awayFromFocus = Vector2.zero - (Vector2)(Focus.focusPos - transform.position).normalized;

        rigi.AddForce(Mult * awayFromFocus);
    }
}
