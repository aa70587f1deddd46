/*
 * Adds to Enemy what bosses share: the boss HP bar and its flash, a timer bar cloned under the UI
 * root, hide and reappear helpers, and values scaled by health. StartTimerBar shows the timer and
 * sets its length, Update keeps it beside the boss and fills it, and it hides itself once full or
 * when the boss is disabled. GotHit keeps the HP bar in step with hp.
 */
using UnityEngine;

public class Boss : Enemy {

  protected Transform parentTransform;
  [HideInInspector]
  public UISlider bawsHPslider;
  private UISprite bossHpBarSprite;
  protected FlasherUI bossHpFlash;
  public bool dontUseBossHPBar = false;
  protected Vector2 OffScreenLocation = new Vector2 (10000, 10000);
  protected SequentialWaves seqWave;
  protected int pattern;
  protected BawsBulletManager forecastManager;
  public bool boss4 = false;
  protected GameObject timerBar;
  protected UISlider timerSlider;
  private float timerYOffset;
  private float maxTime;
  private float t;
  private Transform tempTimerTransform;
  private GameObject tempTimerGo;
  protected GameObject thisUIRoot;

  public override void Awake () {
    base.Awake ();
    thisUIRoot = GameObject.FindGameObjectWithTag ("UIRoot");
    if (boss4) {
      // A boss4 moves its own transform; other bosses move their parent, which Disappear and
      // Reappear use.
      parentTransform = transform;
    } else {
      parentTransform = transform.parent;
    }
    if (!dontUseBossHPBar) {
      bawsHPslider = GameObject.FindGameObjectWithTag ("BossHPBar").GetComponent<UISlider> ();
    }
    bossHpBarSprite = GameObject.FindGameObjectWithTag ("BossHpBarOverlay").GetComponent<UISprite> ();
    bossHpFlash = bossHpBarSprite.gameObject.GetComponent<FlasherUI> ();
    // Stays null in scenes without a bullet manager.
    if (GameObject.FindGameObjectWithTag ("BawsBulletManager") != null) {
      forecastManager = GameObject.FindGameObjectWithTag ("BawsBulletManager").GetComponent<BawsBulletManager> ();
    }
    seqWave = GameObject.FindGameObjectWithTag ("WavesManager").GetComponent<SequentialWaves> ();
    // The timer bar sits on the side opposite the HP offset.
    timerYOffset = -hpYOffset;
    SetupTimerBar ();

  }

  public override void OnDisable () {
    base.OnDisable ();
    SetTimerBarInactive ();
  }

  public override void Start () {
    base.Start ();
    if (!dontUseBossHPBar) {
      bawsHPslider.value = 1.0f;  
    }
  }

  void SetupTimerBar () {
    // Create clone of prefab
    Object prefab = Resources.Load ("Prefabs/GUI/BossTimeBar");
    // One timer bar is cloned per boss, under the UI root, and stays hidden until StartTimerBar is
    // called.
    timerBar = NGUITools.AddChild (thisUIRoot, (GameObject)prefab);
    timerSlider = timerBar.GetComponent<UISlider> ();
    tempTimerTransform = timerBar.transform;
    timerBar.SetActive (false);
    NGUITools.SetActive (timerBar, false);
  }

  // Run this at the end of all routines
  protected void SetTimerBarInactive () {
    if (timerBar != null && timerBar.activeSelf)
      timerBar.SetActive (false);
  }

  protected void RunTimerBar () {
    t += Time.deltaTime;
    // Fills from 0 to 1; an 8 second timer shows 0.25 after 2 seconds and hides itself at 8.
    timerSlider.value = t / maxTime;
    if (t >= maxTime) {
      SetTimerBarInactive ();
    }
  }

  public void StartTimerBar (float timerTime) {
    t = 0;
    maxTime = timerTime;
    if (timerBar != null) {
      timerBar.SetActive (true);
    }
  }

  public virtual void Disappear () {
    PoolManager.Instance.SpawnDisappearAnimation (parentTransform.transform.position);
    parentTransform.transform.position = OffScreenLocation;
  }

  /// <summary>
  /// Waits timer seconds, plays the disappear animation at the chosen spot, then moves there 0.2
  /// seconds later.
  /// </summary>
  public virtual System.Collections.IEnumerator Reappear (float timer, Vector2 extraOffset) {
    yield return new WaitForSeconds (timer);
    // Calc a new position
    Vector2 newPos = GetRandomAttackPosition (extraOffset.x, extraOffset.y);
    PoolManager.Instance.SpawnDisappearAnimation (newPos);
    yield return new WaitForSeconds (0.2f);
    parentTransform.transform.position = newPos;
  }

  // If maxSpawns is 5, and health is at half % then we'd spawn 3 because we always add an extra 1
  // to make it an int to account for decimals. Using ceiling to round up.
  protected int SpawnByPercentageOfHealth (int maxSpawn, int minSpawn) {
    float percentHealthMissing = 1.0f - ((float) hp / maxHp);
    // Example: maxSpawn 5, hp 30 of 100, so 0.7 is missing and 3.5 rounds up to 4; at full health
    // the result is 0, raised to minSpawn.
    int newSpawnAmt = Mathf.CeilToInt (maxSpawn * percentHealthMissing);
    if (newSpawnAmt < minSpawn) {
      newSpawnAmt = minSpawn;
    }
    return newSpawnAmt;
  }

  /// <summary>
  /// Scales max by the health still left. Example: max 10, min 2, hp 50 of 100 gives 5; at hp 10 it
  /// gives 1, raised to 2.
  /// </summary>
  protected float PercentageOfHealthAdjustment (float min, float max) {
    float healthFraction = (float) hp / maxHp;
    float newVal = max * healthFraction;
    if (newVal < min) {
      newVal = min;
    }
    return newVal;
  }

  public virtual void ToggleTapImmunity () {
    immuneToTap = !immuneToTap;
  }

  public override void GotHit (int dmg) {
    base.GotHit (dmg);
    // The HP bar and its flash update only while the boss is still alive.
    if (hp > 0) {
      if (!dontUseBossHPBar) {
        bawsHPslider.value = (float)hp / maxHp;  
      }
      bossHpFlash.StartFlashColors (0.25f, 0.15f, bossHpBarSprite);
    }
  }

  public override void Update () {
    base.Update ();
    // While the timer bar is visible, it is moved to the boss's screen position plus the offset
    // and filled.
    if (NGUITools.GetActive (timerBar) && timerBar != null) {
      Vector2 pos = new Vector2 (thisTransform.position.x, thisTransform.position.y + timerYOffset);
      NGUIMath.OverlayPosition (tempTimerTransform, pos, Camera.main);
      RunTimerBar ();
    }
  }

  public override void Dead (bool silent) {
    base.Dead (silent);
  }
}
