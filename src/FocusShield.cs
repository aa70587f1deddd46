/*
 * Applies damage and healing to the player's focus HP held in GameState.playerStats. It also
 * drives the feedback: sounds, camera shake, hit sparks, floating numbers and a flashing HP
 * overlay when health is low. Incoming damage is cancelled while the bubble timer runs. Otherwise
 * it is reduced by orbital defence and by skills. Before Level1-4 is beaten, low health triggers a
 * refill. After that, reaching 0 HP raises OnFocusDeath, which Focus listens for.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FocusShield : Entity
{
    private FlasherUI flash;
    private UISprite hpOverlay;
    private UIManager uiManager;
    private TutorialScreen tut;
    /// <summary>
    /// Static, so the first-hit tutorial is opened at most once for as long as the flag stays true,
    /// across all shield instances.
    /// </summary>
    public static bool gotHitMessageShown = false;

    public static event FocusDeadEvent OnFocusDeath;

    public delegate void FocusDeadEvent();

    public override void Awake()
    {
        // Each lookup needs an object with that tag in the scene. A missing tag gives a null, and
        // the GetComponent call on it throws.
        uiManager = GameObject.FindGameObjectWithTag("UIManager").GetComponent<UIManager>();
        hpOverlay = GameObject.FindGameObjectWithTag("hpOverlay").GetComponent<UISprite>();
        tut = GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialScreen>();
        flash = gameObject.AddComponent<FlasherUI>();

        base.Awake();
    }
    public override void Start()
    {
        // HP is refilled to maxHp each time a shield starts.
        GameState.playerStats.confused = false;
        GameState.playerStats.hp = GameState.playerStats.maxHp;

        base.Start();
    }

    public override void Update()
    {
        base.Update();

        if (Input.GetKeyDown(KeyCode.A) && GameState.playerStats.debugModeOn)
        {
            Bubble.bubbleTimer = Bubble.maxTimer;
        }

    }

    /// <summary>
    /// A negative amount is damage and a positive amount is healing. The whole method does nothing
    /// once hp is already 0 or less.
    /// </summary>
    public void AdjustPlayerstatsHp(int amountToChange)
    {
        if (GameState.playerStats.hp > 0)
        {
            if (!GameState.playerStats.LevelsBeaten.Contains("Level1-4") && !gotHitMessageShown)
            {
                gotHitMessageShown = true;
                tut.OpenTutorialScreen(TutorialScreen.Tutorial.hpBar);
            }

            int focusDmg = 0;
            if (amountToChange < 0)
            {
                // A running bubble blocks the damage completely. It plays the cancel sound and
                // records 0 damage.
                if (Bubble.bubbleTimer <= 0f)
                {

                    if (GameState.playerStats.Skills.Contains("ShieldInvincibility"))
                    {
                        // Random.Range with ints excludes its upper bound, giving 0 to 99. Values
                        // below 5 give a 5 in 100 chance to take no damage.
                        int invincibilityChance = Random.Range(0, 100);
                        if (invincibilityChance < 5)
                        {
                            focusDmg = 0;
                        }
                        else
                        {
                            focusDmg = ApplyDamageReduction(amountToChange);
                            SetHPBarFlash();
                        }
                    }
                    else
                    {
                        focusDmg = ApplyDamageReduction(amountToChange);
                        if (!GameState.playerStats.focusDead)
                        {
                            SetHPBarFlash();
                        }
                    }

                    // Float division keeps fractions. For example, 9 damage gives 0.2 + 1 = 1.2.
                    // From 17 damage upward the value exceeds 2 and is clamped to 2.
                    float focusWowParameter = 0.2f + Mathf.Abs(focusDmg / 9f);
                    focusWowParameter = Mathf.Clamp(focusWowParameter, 0.2f, 2f);
                    SFXHelper.PlaySFX(SFX.instance.focusGotHit, focusWowParameter);
                    if (GameState.playerStats.hp > 0)
                    {
                        StartFlashColors();
                    }
                    //fire begin shake
                    shake.Shaker(50f * Mathf.Abs(focusDmg));
                }
                else
                {
                    SFXHelper.PlaySFX(SFX.instance.cancel, .75f);
                    focusDmg = 0;
                }
            }
            else if (amountToChange > 0)
            {

                focusDmg = amountToChange;
                SFXHelper.PlaySFX(SFX.instance.success, .75f);
                SetHPBarFlash();
            }

            // Stats are only adjusted for non-zero amounts, but the damage number below is spawned
            // even for 0.
            if (focusDmg != 0)
            {
                GameState.playerStats.AdjustFocusHealth(focusDmg);
            }

            FocusDmgNumbers(focusDmg);

            // While Level1-4 is unbeaten, hp of 5 or less starts a refill instead of a death, so
            // early levels cannot be lost.
            if(!GameState.playerStats.LevelsBeaten.Contains("Level1-4") && GameState.playerStats.hp <= 5)
            {
                StartCoroutine(RefillHealth());
            }

            else if (GameState.playerStats.hp <= 0 && !UIManager.victory)
            {
                OnFocusDeath?.Invoke();
            }
        }
        //if Focus is already dead, no damage is taken

    }

    /// <summary>
    /// hp is set to 1 and focusDead is cleared so the hp &gt; 0 guard in AdjustPlayerstatsHp
    /// passes. Calling it with +maxHp then takes the healing path.
    /// </summary>
    IEnumerator RefillHealth()
    {
        StartCoroutine(uiManager.SetAnnouncementText("Keep trying!", 1f));
        yield return new WaitForSeconds(.25f);
        GameState.playerStats.hp = 1;
        GameState.playerStats.focusDead = false;
        AdjustPlayerstatsHp(maxHp);
        flash.StopFlashing();
    }

    void SetHPBarFlash()
    {
        // The cast avoids integer division. For example, hp 3 of 10 gives 0.3, which is at or
        // below the threshold, so the overlay flashes with 0.15.
        float hpPercentage = (float)GameState.playerStats.hp / GameState.playerStats.maxHp;
        if (hpPercentage <= .3f)
        {
            flash.StartFlashColors(hpPercentage*.5f, hpOverlay);
        }
        else
        {

            flash.StopFlashing();
        }
    }

    int ApplyDamageReduction(int amountToChange)
    {
        // For example, -10 with orbitalDefense 0.2 gives -10 - (-2) = -8. ShieldDmgReduction then
        // gives -8 - (-2) = -6. The int cast truncates toward zero, which rounds the damage's size
        // down.
        int focusDmg = (int)(amountToChange - ((amountToChange) * ArsenalSpawner.orbitalDefense));
        if (GameState.playerStats.Skills.Contains("ShieldDmgReduction"))
        {
            focusDmg = (int)(focusDmg - (focusDmg * 0.25f));
        }

        // A hit spark is spawned every time the reduction is applied, even when the result
        // truncates to 0.
        PoolManager.Instance.SpawnFocusHit(transform.position);
        return focusDmg;
    }

    void FocusDmgNumbers(int dmg)
    {
        // The sign is flipped so both cases display a positive number. For example, -6 becomes 6
        // in red, +10 becomes 10 in green, and 0 shows as 0 in red.
        dmg *= -1;
        Color renderedColor = Color.red;
        if (dmg < 0)
        {
            dmg *= -1;
            renderedColor = Color.green;
        }
        // The point 50 world units above the focus is converted to viewport coordinates for the
        // pooled number.
        PoolManager.Instance.SpawnFocusDmgNum(Camera.main.WorldToViewportPoint(Focus.focusPos + (Vector3.up * 50f)) ,dmg, renderedColor);
    }
}
