/*
 * An enemy that flies toward Focus at entry speed, then circles it while firing charged shots.
 * Enabling aims it at Focus. Once it is within entryDistance, Update drops it to the base speed
 * and starts BulletTime, whose loop runs until spawnBullets is cleared on disable. The bullet pool
 * and bullet speed used depend on version.
 */
using UnityEngine;
using System.Collections;

public class Jet : Enemy
{

    public Transform bulletSpawnPoint;
    public ParticleSystem chargicle;
    public float rotationSpeed = 1.0f;
    public float entrySpeed = 200f;
    public int entryDistance = 200;
    public int bulletDamage = 3;
    public float bulletSpeed = 180f;
    private float thisSpeed;
    private bool spawnBullets;

    public override void Start()
    {
        base.Start();
        // Pooled Jets start hidden until spawned.
        gameObject.SetActive(false);
    }
    public override void OnEnable()
    {
        base.OnEnable();
        if (!firstLoad)
        {
            // The minus 90 turns the sprite's up axis, which Translate moves along, toward Focus.
            var rotation = Mathf.Atan2(Focus.focusPos.y - thisTransform.position.y, Focus.focusPos.x - thisTransform.position.x) * Mathf.Rad2Deg - 90;
            thisTransform.localEulerAngles = new Vector3(0, 0, rotation);
            thisSpeed = entrySpeed;
        }
    }
    public override void OnDisable()
    {
        base.OnDisable();
        spawnBullets = false;
    }
    IEnumerator BulletTime()
    {
        // Each cycle for version three is a 1.5 s wait, a 1 s charge and a 0.5 s pause, so one
        // shot every 3 s; other versions take 2 + 1.5 + 0.5 = 4 s.
        while (spawnBullets)
        {
            if (version == Version.three)
            {
                yield return new WaitForSeconds(1.5f);

            }
            else
            {
                yield return new WaitForSeconds(2f);
            }

            SFXHelper.PlaySFX(SFX.instance.jetCharge, 0.35f);

            if (!chargicle.gameObject.activeSelf)
            {
                chargicle.gameObject.SetActive(true);
            }
            chargicle.Play();
            if (version == Version.three)
            {
                yield return new WaitForSeconds(1f);

            }
            else
            {
                yield return new WaitForSeconds(1.5f);
            }
            chargicle.Stop();
            yield return new WaitForSeconds(0.5f);

            // The shot is skipped if Focus died during the charge.
            if (!Focus.focusDead)
            {
                SFXHelper.PlaySFX(SFX.instance.jetShoot, 0.35f);
                switch (version)
                {
                    case Version.one:
                        bulletSpeed = 180; //reset the bullet speed just in case it changed.
                        PoolManager.Instance.SpawnJetBullet(bulletSpawnPoint.position, this, bulletDamage, bulletSpeed);
                        break;
                    case Version.two:
                        bulletSpeed = 260f;
                        PoolManager.Instance.SpawnJetBullet2(bulletSpawnPoint.position, this, bulletDamage, bulletSpeed);
                        break;
                    case Version.three:
                        bulletSpeed = 200f;
                        PoolManager.Instance.SpawnJetBullet3(bulletSpawnPoint.position, this, bulletDamage, bulletSpeed);
                        break;
                }
            }
        }
    }
    public override void Update()
    {
        base.Update();
        // Once thisSpeed is set to speed, this test fails, so the coroutine starts only on the
        // first frame inside entryDistance.
        if (Vector3.Distance(Focus.focusPos, thisTransform.position) < entryDistance && thisSpeed != speed)
        {
            spawnBullets = true;
            StartCoroutine(BulletTime());

            if (thisSpeed != speed)
            {
                thisSpeed = speed;
            }
        }
        // 90 * Deg2Rad is about 1.57, so with rotationSpeed 1 the Jet orbits Focus at about 1.57
        // degrees per second.
        thisTransform.RotateAround(Focus.focusPos, Vector3.forward, 90 * Mathf.Deg2Rad * rotationSpeed * Time.deltaTime);
        thisTransform.Translate(Vector3.up * thisSpeed * Time.deltaTime);
    }

    public override void Dead(bool silent)
    {
        // Only versions one and two are returned to a pool here, and Jets placed active in the
        // scene skip pooling.
        if (!startsActive)
        {
            switch (version)
            {
                case Version.one:
                    PoolManager.Instance.DespawnJet();
                    break;
                case Version.two:
                    PoolManager.Instance.DespawnJet2();
                    break;
            }
        }

        base.Dead(silent);
    }
}
