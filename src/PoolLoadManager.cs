/*
 * Holds one inspector flag per pooled object type and, when the scene starts, clears the flags of
 * types that depend on another type whose flag is off. Awake runs before any Start method, so
 * scripts that read these flags from Start see the adjusted values.
 */
using UnityEngine;

public class PoolLoadManager : MonoBehaviour {
    public bool hex;
    public bool hex2;
    public bool hex3;

    public bool jet;
    public bool jet2;
    /// <summary>
    /// Unlike most flags, jet3, jetBullet3 and tutorialRazor default to true on a newly added
    /// component.
    /// </summary>
    public bool jet3 = true;

    public bool jetBullet;
    public bool jetBullet2;
    public bool jetBullet3 = true;

    public bool rapid;
    public bool rapid2;
    public bool rapid3;
    public bool bullet; //Becomes false if any of the other ones are false

    public bool razor;
    public bool razor2;
    public bool razor3;
    public bool tutorialRazor = true;

    public bool swarm;
    public bool swarm2;
    public bool swarm3;

    public bool walker;
    public bool walker2;
    public bool rotator;
    public bool absorber;
    public bool boomer;
    public bool miniBoomer;
    public bool charger;
    public bool drainer;
    public bool electric;
    public bool medic;
    public bool healBullet;
    public bool muddler;
    public bool spike;
    public bool spike2;
    public bool thief;
    public bool bouncer;
    public bool bouncer2;
    public bool weenus;
    public bool weenusBullet;
    public bool bubbler;
    public bool disappearAnimation;
    public bool bawsBomb;
    public bool bawsMineFlash;
    public bool bawsBombExplosion;
    public bool bawsBullet;
    public bool oscillationBullet;
    public bool spiralBullet;
    public bool shotgunBundle;
    public bool sinewaveBullet;
    public bool speedupBullet;

    void Awake () {
        // Keeps bullet only when rapid, rapid2, rapid3, rotator and medic are all set.
        if (!rapid || !rapid2 || !rapid3 || !rotator || !medic) {
            bullet = false;
        }
        // Each jet tier controls the bullet flag of the same tier, so jet2 off clears only
        // jetBullet2.
        if (!jet) {
            jetBullet = false;
        }
        if (!jet2) {
            jetBullet2 = false;
        }
        if (!jet3) {
            jetBullet3 = false;
        }
        if (!boomer) {
            miniBoomer = false;
        }
        // swarm2 is tied to electric rather than to the other swarm flags.
        if (!electric) {
            swarm2 = false;
        }
        if (!medic) {
            healBullet = false;
        }
        if (!weenus) {
            weenusBullet = false;
        }
    }
}
