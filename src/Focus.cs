/*
 * The central object the player protects. In Awake it measures the visible play area, centres
 * itself in the camera view and publishes that spot through the static focusPos, which other
 * scripts orbit around and measure from. It also creates its explosion, wave, weaken and drain
 * effect objects once, all hidden. While enabled it listens for FocusShield's death event. On that
 * event it marks itself dead, shows the explosion effects and deactivates.
 */
using UnityEngine;

public class Focus : Entity
{
    public GameObject focusExplosion;
    private GameObject thisFocusExplosion;
    public GameObject focusWave;
    private GameObject thisFocusWave;
    /// <summary>
    /// This initial value is replaced in Awake by the camera centre, so readers should only rely on
    /// it after the focus has awoken.
    /// </summary>
    public static Vector3 focusPos = new Vector2(960.0582f, 485.9935f);
    public static bool focusDead = false;
    public GameObject weakenWaves;
    private GameObject thisWeakenWaves;
    public GameObject drainWaves;
    private GameObject thisDrainWaves;

    /// <summary>
    /// Static, so it is shared by every script and is reset to 1 in each Awake.
    /// </summary>
    public static float weakenedMultiplier = 1f;

    public static float screenWidth;
    public static float screenHeight;

    public override void Awake()
    {
        Camera main = Camera.main;
        // Width is measured between viewport x 0 and 1 at height 0.9. Height is measured from y 0
        // up to 0.9, so the top tenth of the view is left out of screenHeight.
        Vector3 topLeft = main.ViewportToWorldPoint(new Vector3(0.0f, 0.9f, 0.0f));
        Vector3 topRight = main.ViewportToWorldPoint(new Vector3(1f, 0.9f, 0f));
        Vector3 bottomRight = main.ViewportToWorldPoint(new Vector3(1f, 0f, 0f));
        screenWidth = (topRight - topLeft).magnitude;
        screenHeight = (topRight - bottomRight).magnitude;
        focusDead = false;
        transform.position = main.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, 0.0f));
        // The z coordinate is forced to 0 so 2D distance checks against focusPos ignore camera
        // depth.
        transform.position = new Vector3(transform.position.x, transform.position.y, 0f);
        focusPos = transform.position;
        // Each effect is instantiated once at the origin and kept inactive until needed, so later
        // activation reuses the same object.
        thisFocusExplosion = Instantiate(focusExplosion, Vector3.zero, Quaternion.identity);
        thisFocusExplosion.name = "FocusExplosion";
        thisFocusExplosion.SetActive(false);
        thisFocusWave = Instantiate(focusWave, Vector3.zero, Quaternion.identity);
        thisFocusWave.name = "Focus Wave";
        thisFocusWave.SetActive(false);
        thisWeakenWaves = Instantiate(weakenWaves, Vector3.zero, Quaternion.identity);
        thisWeakenWaves.name = "Weaken Waves";
        thisWeakenWaves.transform.position = transform.position;
        thisWeakenWaves.SetActive(false);
        weakenedMultiplier = 1f;
        thisDrainWaves = Instantiate(drainWaves, Vector3.zero, Quaternion.identity);
        thisDrainWaves.name = "Drain Waves";
        thisDrainWaves.transform.position = transform.position;
        thisDrainWaves.SetActive(false);
        base.Awake();
    }

    public override void OnEnable() {
        base.OnEnable();
        // Subscribing in OnEnable and unsubscribing in OnDisable pairs the handlers. Because
        // KillFocus deactivates this object, it also unsubscribes itself after the first death.
        FocusShield.OnFocusDeath += KillFocus;
    }

    public override void OnDisable()
    {
        base.OnDisable();
        FocusShield.OnFocusDeath -= KillFocus;
    }

    public void ActivateWeaken()
    {
        // The waves are only switched on when they are currently inactive. Repeated calls while
        // active do nothing.
        if (thisWeakenWaves.activeSelf == false)
        {
            thisWeakenWaves.SetActive(true);

        }
    }

    public void DeactivateWeaken()
    {
        thisWeakenWaves.SetActive(false);
    }

    public void ActivateDrain()
    {
        if (thisDrainWaves.activeSelf == false)
        {
            thisDrainWaves.SetActive(true);
        }
    }

    public void DeactivateDrain()
    {
        thisDrainWaves.SetActive(false);
    }

    void KillFocus()
    {
        // A multiplier above 1 is brought back to 1 on death. A value at or below 1 is kept.
        if (weakenedMultiplier > 1f)
        {
            weakenedMultiplier = 1f;
        }
        focusDead = true;
        SFXHelper.PlaySFX(SFX.instance.focusExplosion,.5f);
        thisFocusExplosion.SetActive(true);
        thisFocusWave.SetActive(true);
        gameObject.SetActive(false);
    }
}
