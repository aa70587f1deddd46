/*
 * Base for enemy projectiles. Awake makes sure a ReflectBarrierDamage is present when reflect is
 * used. OnEnable may apply the default flashing colours and points the bullet at the focus. Update
 * moves it along its local up axis. A swipe touch applies barrier damage, and a bullet that dies
 * from that swipe damages an enemy in turn.
 */
using UnityEngine;
public class Bullet : Enemy {

  public bool noUniqueMovement = true;
  private float angle;
  [HideInInspector]
  public bool dontPointToFocus = false;
  [HideInInspector]
  public float bulletSpeed = 180.0f;
  public bool usesReflectDmg = true;
  // Bullet Colors
  public bool useUniqueColors;
  public bool uniqueBulletType;
  protected ReflectBarrierDamage reflectDmg;
  protected FlashTK2D autoFlash;
  /// <summary>
  /// Set only on an enable while firstLoad is true, so the colour setup runs on the next enable
  /// after that and then clears the flag.
  /// </summary>
  private bool iveDoneThisBefore = false;

  public override void Awake () {
    base.Awake ();
    if (usesReflectDmg) {
      if (gameObject.GetComponent<ReflectBarrierDamage> () == null) {
        Debug.LogError (gameObject.name + " had to add a reflect barrier damage on load");
        gameObject.AddComponent<ReflectBarrierDamage> ();
      }
      reflectDmg = GetComponent<ReflectBarrierDamage> ();
    }
  }

  public override void OnEnable () {
    base.OnEnable ();
    if (iveDoneThisBefore) {
      // Default Bullet Colors are used in poolmanager per enemy. If we don't want that, we use UseUniqueColors
      if (!useUniqueColors) {
        // Dark Pink
        collideColor = new Color32 (241, 26, 255, 255);
        // Neon Yellow
        brightFlashColor = new Color32 (248, 255, 4, 255);
        // Reuses an existing flasher and adds one only when none is present.
        if (GetComponent<FlashTK2D> () != null) {
          autoFlash = GetComponent<FlashTK2D> ();
        } else {
          autoFlash = gameObject.AddComponent <FlashTK2D>();
        }

        autoFlash.flashColor1 = Color.white;
        autoFlash.flashColor2 = new Color32 (227, 0, 127, 255);
        autoFlash.thisFlashRate = 0.1f;
        autoFlash.StartFlashing ();
      }
      // Won't be able to change colors based on firstLoad status next time
      iveDoneThisBefore = false;
    }
    if (firstLoad) {
      iveDoneThisBefore = true;
    }

    if (!firstLoad || startsActive) {
      if (!dontPointToFocus) {
        // The -90 turns local up toward the focus, which is the axis Update moves along.
        angle = Mathf.Atan2 (Focus.focusPos.y - thisTransform.position.y, Focus.focusPos.x - thisTransform.position.x) * Mathf.Rad2Deg - 90;
        thisTransform.localEulerAngles = new Vector3 (0.0f, 0.0f, angle);
      }
    }
  }

  public override void Update () {
    base.Update ();
    if (noUniqueMovement) {
      // Translate defaults to local space, so the bullet travels bulletSpeed units per second
      // along its facing.
      thisTransform.Translate (Vector3.up * bulletSpeed * Time.deltaTime);
    }
  }

  public override void OnTriggerEnter2D (Collider2D other) {

    if (!cantBeTouchedByPlayer && other.GetComponent<SwipeCollider> () != null) {
      Vector2 swipeColliderPosition = other.GetComponent<SwipeCollider> ().gameObject.transform.position;
      // Each swipe touch resets the barrier timer.
      barrierTimer = 0;
      if (!immuneToBarrier) {
        TakeBarrierDamage ();
        // If it's dead after taking barrier damage, then reflect damage.   
        if (hp <= 0 && usesReflectDmg) {
          // Reflect damage is scaled by the swipe point's distance from the focus.
          reflectDmg.HurtEnemy (CalcDistanceFromFocus (swipeColliderPosition));
        }
      } else {
        ImmuneToThisDamage (false);
      }
    }
    // The swipe handling runs before the base trigger logic.
    base.OnTriggerEnter2D (other);
  }

  public override void Dead (bool silent) {
    // Reset so a pooled bullet can be touched again when it is reused.
    cantBeTouchedByPlayer = false;
    // Unique bullet types despawn through their own pool calls instead, as BawsBullet does.
    if (!uniqueBulletType) {
      PoolManager.Instance.DespawnBullet ();
    }
    base.Dead (silent);
  }
}
