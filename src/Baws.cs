/*
 * Runs a boss that loops through three attacks picked at random, never the same one twice in a
 * row. Each loop starts in WaitBeforeNewRoutine: the boss reappears, shows an 8 second timer bar,
 * then starts routine 1 (bullets fired from the screen sides through the Boss forecastManager),
 * routine 2 (teleporting bomb drops) or routine 3 (spawning a rapid enemy and charging the focus
 * through behaviorDelegate, which FixedUpdate runs). Routines 2 and 3 end in SwitchRoutineTimer,
 * which resets the shared state, hides the boss and starts the next loop; routine 1 starts it
 * again straight from BulletTimer. Start begins the first loop, and each later re-enable hides the
 * boss and begins a new one.
 */
using System.Collections;
using UnityEngine;

public class Baws : Boss {

  /// <summary>
  /// Per-physics-step behaviour; FixedUpdate calls it only while routine is 3.
  /// </summary>
  private delegate void BehaviorDelegate ();
  private BehaviorDelegate behaviorDelegate;
  /// <summary>
  /// 0 when idle after cleanup, otherwise the attack in progress (1 to 3); TakeTapDamage and
  /// FixedUpdate both check for 3.
  /// </summary>
  private int routine;
  // OEM Comp
  private CircleCollider2D thisCollider;
  private Rigidbody2D rigi;
  private Vector2 direction;
  // Coding Dependent Things
  //  Bomb
  public GameObject bawsBomb;
  public GameObject disappearAnimation;
  public GameObject bawsMineFlash;
  // Charge Support
  private float routine3Timer;
  // D
  public float timeBetweenBullets = 2.0f;
  /// <summary>
  /// With the defaults, routine 1 fires 5 bullets 2 seconds apart, so about 10 seconds pass before
  /// the next loop.
  /// </summary>
  public int timesToFireBullets = 5;
  // END
  private Rotate rotate;
  /// <summary>
  /// Cast to int, so a fractional speed loses its fraction; restored when a charge ends.
  /// </summary>
  private int originalRotationSpeed;
  /// <summary>
  /// Time spent inside the collider radius; contact damage lands each time it reaches
  /// maxBeatUpFocusTime.
  /// </summary>
  private float beatUpFocusTimer = 0.5f;
  private float maxBeatUpFocusTime = 0.5f;
  /// <summary>
  /// OnEnable runs before Start on the first activation, so this flag lets Start begin the first
  /// loop and keeps OnEnable from starting a second one.
  /// </summary>
  private bool firstTimeThisLoaded = true;
  /// <summary>
  /// Starts at 0, so the first draw from 1 to 3 is always accepted.
  /// </summary>
  private int previousAttack;

  // Bomb
  private int timesToDropBomb;
  private int maxTimesToDropBomb = 5;
  private float timeTilDropAgain;
  /// <summary>
  /// Wait after the first bomb; DropBombs cuts it by 0.8 seconds after each drop.
  /// </summary>
  private float maxTimeTilDropAgain = 4.0f;
  private float baseChargeSpeed;
  private SpawnManager spawnMan;

  public override void Awake () {
    base.Awake ();
    // Looked up again here whatever dontUseBossHPBar says, so Dead can always hide it.
    bawsHPslider = GameObject.FindGameObjectWithTag ("BossHPBar").GetComponent<UISlider> ();
    spawnMan = GameObject.FindGameObjectWithTag ("WavesManager").GetComponent<SpawnManager> ();
    thisCollider = GetComponent<CircleCollider2D> ();
    rigi = GetComponent<Rigidbody2D> ();
    rotate = GetComponent<Rotate> ();
    originalRotationSpeed = (int) rotate.speed;
  }

  public override void OnEnable () {
    base.OnEnable ();
    if (!firstTimeThisLoaded) {
      // Later activations hide the boss first, then begin a new attack loop.
      Disappear ();
      DecideOnNextRoutine ();
    }
  }

  public override void Start () {
    base.Start ();
    if (firstTimeThisLoaded) {
      DecideOnNextRoutine ();
      firstTimeThisLoaded = false;
    }
  }

  IEnumerator WaitBeforeNewRoutine () {
    // Reappear before first attack
    Reappear ();
    // Time before my attack starts
    float timeTilDisappear = 8.0f;
    rigi.velocity = Vector2.zero;
    StartTimerBar (timeTilDisappear);
    yield return new WaitForSeconds (timeTilDisappear);
    // Redraws until the value differs from the last attack; Random.Range with ints excludes the
    // top, giving 1 to 3. Example: previousAttack 2 keeps drawing until a 1 or a 3 comes up.
    routine = previousAttack;
    while (routine == previousAttack) {
      routine = Random.Range (1, 4);
    }
    previousAttack = routine;
    switch (routine) {
    case 1:
      // The bullet routine keeps the boss hidden; BulletTimer starts the next loop itself.
      Disappear ();
      SpawnSideAttacks ();
      break;
    case 2:
      Disappear ();
      // Both counters are reset because DropBombs counts the drops down and shortens the wait each
      // time.
      timesToDropBomb = maxTimesToDropBomb;
      timeTilDropAgain = maxTimeTilDropAgain;
      StartCoroutine (DropBombs ());
      break;
    case 3:
      spawnMan.Spawn (SpawnManager.EnemyName.rapid, 1);
      // Zero here so the first contact damage needs a full maxBeatUpFocusTime of contact.
      beatUpFocusTimer = 0;
      rotate.speed = -500.0f;
      // The charge moves at 20% of defaultSpeed.
      baseChargeSpeed = defaultSpeed * 0.2f;

      // SwitchRoutineTimer removes this handler and clears the delegate after the 7 seconds.
      behaviorDelegate += MoveTowardsFocus;
      StartCoroutine (SwitchRoutineTimer (7.0f));
      break;
    }
  }

  void DecideOnNextRoutine () {
    StartCoroutine (WaitBeforeNewRoutine ());
  }

  /// <summary>
  /// Unlike the Boss version, this moves this object's own transform, not parentTransform.
  /// </summary>
  public override void Disappear () {
    PoolManager.Instance.SpawnDisappearAnimation (transform.position);
    transform.position = OffScreenLocation;
  }

  /// <summary>
  /// Moves at once to a random attack position; it has no parameters and no delay, unlike the
  /// coroutine Reappear in Boss.
  /// </summary>
  void Reappear () {
    // Calc a new position
    transform.position = GetRandomAttackPosition (0.0f, 0.0f);
    PoolManager.Instance.SpawnDisappearAnimation (transform.position);
  }

  /// <summary>
  /// Shared cleanup for routines 2 and 3: stops the motion, drops the charge behaviour, sets
  /// routine to 0 so FixedUpdate and TakeTapDamage stop treating the boss as charging, restores
  /// spin and colour, hides the boss, then starts the next loop.
  /// </summary>
  IEnumerator SwitchRoutineTimer (float time) {
    yield return new WaitForSeconds (time);
    rigi.velocity = Vector2.zero;
    behaviorDelegate -= MoveTowardsFocus;
    behaviorDelegate = null;
    routine = 0;
    StopCoroutine ("DropBombs");
    StopCoroutine ("ReappearTimer");
    rotate.speed = originalRotationSpeed;
    direction = Vector2.zero;
    thisSprite.color = defaultColor;
    Disappear ();
    // Tiny buffer to be safe
    yield return new WaitForSeconds (1.0f);
    DecideOnNextRoutine ();
  }

  IEnumerator BulletTimer () {
    for (int i = 0; i < timesToFireBullets; i++) {
      forecastManager.SpawnBawsBullet ();
      SFXHelper.PlaySFX (SFX.instance.jetShoot, 0.75f);
      yield return new WaitForSeconds (timeBetweenBullets);
    }
    // Starts the next loop directly, without the SwitchRoutineTimer reset.
    DecideOnNextRoutine ();
  }

  void SpawnSideAttacks () {
    StartCoroutine (BulletTimer ());
  }

  /// <summary>
  /// Each drop plays the disappear animation at a new spot, moves there 0.1 s later, shows a 2 s
  /// timer bar, drops a bomb and a mine flash, and hides 0.1 s later. The waits after each drop,
  /// with the defaults: 4.0, 3.2, 2.4, 1.6 and 0.8 seconds for the five bombs.
  /// </summary>
  IEnumerator DropBombs () {
    while (timesToDropBomb > 0) {
      Vector2 newPos = GetRandomAttackPosition (0.0f, 0.0f);
      PoolManager.Instance.SpawnDisappearAnimation (newPos);
      yield return new WaitForSeconds (0.1f);
      transform.position = newPos;
      StartTimerBar (2.0f); 
      yield return new WaitForSeconds (2.0f);
      SFXHelper.PlaySFX (SFX.instance.bawsBombDrop, 0.75f);
      PoolManager.Instance.SpawnBawsBomb (transform.position);
      PoolManager.Instance.SpawnBawsMineFlash (transform.position);
      timesToDropBomb--;
      yield return new WaitForSeconds (0.1f);
      Disappear ();
      // Time between bombs
      yield return new WaitForSeconds (timeTilDropAgain);
      timeTilDropAgain -= 0.8f;
      // Clamp so the wait never goes negative if more drops remain than the decrements allow.
      if (timeTilDropAgain <= 0) {
        timeTilDropAgain = 0.0f;
      }
    }
    // Set to 0 to have it be immediate.
    StartCoroutine (SwitchRoutineTimer (0.0f));
  }

  // Calc with hp vs maxhp
  float ChargeSpeed () {
    // Boss health % - offset by 10%
    float newSpeed = baseChargeSpeed - baseChargeSpeed * hp / maxHp;
    // Can't go any lower than 10% so cap it.
    if (newSpeed < baseChargeSpeed - baseChargeSpeed * 0.9f) {
      newSpeed = baseChargeSpeed - baseChargeSpeed * 0.9f;
    }
    if (newSpeed < 0) {
      Debug.LogError ("Charge speed is: " + newSpeed);
      newSpeed = baseChargeSpeed; 
    }
    return newSpeed;
  }

  /// <summary>
  /// Re-aims at the focus each physics step and moves at baseChargeSpeed; because FixedUpdate runs
  /// it, Time.deltaTime is the fixed step. It stops inside 90% of the collider radius, and damages
  /// the focus once every maxBeatUpFocusTime while within the full radius.
  /// </summary>
  void MoveTowardsFocus () {
    direction = (Focus.focusPos - transform.position).normalized;
    if (Vector3.Distance (Focus.focusPos, transform.position) >=  thisCollider.radius * 0.9f) {
      rigi.velocity = direction * baseChargeSpeed * Time.deltaTime;
    } else {
      rigi.velocity = Vector2.zero;
    }
    if (Vector3.Distance (Focus.focusPos, transform.position) <= thisCollider.radius) {
      beatUpFocusTimer += Time.deltaTime;
      if (beatUpFocusTimer >= maxBeatUpFocusTime) {
        // Stops further damage once the player's hp has reached 0.
        if (GameState.playerStats.hp > 0) {
          focusShield.AdjustPlayerstatsHp (-collideDamage);
        }
        beatUpFocusTimer = 0.0f;
      }
    }
  }

  public override void TakeTapDamage () {
    base.TakeTapDamage ();
    // If she's in the charging portion of her melee attack, knock him back
    if (routine == 3) {
      // A knockback scaled by a factor taken from the boss's distance to the focus, applied only
      // during the charge.
      float throwDist = CalcMeleeSpeedFromDistance (CalcDistanceFromFocus (transform.position));
      float force = 175000f * throwDist;
      // Calc Direction
      Vector2 direction = (Focus.focusPos - transform.position).normalized;
      // The direction points from the boss to the focus, so the negated direction pushes the boss
      // away.
      rigi.AddForce (force * -direction);
    }
  }

  public override void FixedUpdate () {
    base.FixedUpdate ();
    // FixedUpdate so that it's constant and not framerate dependent
    if (behaviorDelegate != null && GameState.playerStats.focusDead == false && routine == 3) {
      behaviorDelegate ();
    }
  }

  public override void Dead (bool silent) {
    // Hides the shared boss HP bar before the base death handling runs.
    bawsHPslider.gameObject.SetActive (false);
    base.Dead (silent);
  }
}
