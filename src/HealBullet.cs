/*
 * A pooled bullet that heals when it reaches FocusShield but, if shot down, applies its default
 * damage to the player instead.
 */
using UnityEngine;

public class HealBullet : Bullet {
    
    public int healAmount;

    private int defaultCollideDamage;
	
	// Use this for initialization
	public override void Awake() {

        base.Awake();
        bulletSpeed = speed;
        // Kept so HurtPlayer can restore the damage after HealPlayer negated it.
        defaultCollideDamage = collideDamage;
    }

    public override void Start()
    {

        if (!startsActive)
            gameObject.SetActive(false);

        base.Start();
    }
    public override void GotHit(int dmg)
    {
        base.GotHit(dmg);
        if (hp < 0)
            HurtPlayer();
    }

    public override  void Dead(bool silent)
    {
        PoolManager.Instance.DespawnHealBullet();
        base.Dead(silent);
    }


    void HealPlayer()
    {
        collideDamage = -healAmount;
    }

    void HurtPlayer()
    {
        collideDamage = defaultCollideDamage;
        // Player hp is only adjusted while it is still above zero.
        if(GameState.playerStats.hp > 0)
        focusShield.AdjustPlayerstatsHp(-collideDamage);
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        if(other.GetComponent<FocusShield>() != null)
        {
            // Set before the base handling runs, so this contact uses the negative damage.
            HealPlayer();
        }
        base.OnTriggerEnter2D(other);
    }
}
