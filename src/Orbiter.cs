/*
 * A satellite that circles focusPos at a speed set by orbiterRotationBonusSpeed. Any bean it
 * touches that is not already heading to the focus is sent there. With the OrbiterOffense skill it
 * also fires pooled friendly bullets from its own position and facing at randomised intervals.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Orbiter : MonoBehaviour
{
    float thisRotationSpeed;
    public Transform bulletSpawnPoint;
    // Start is called before the first frame update
    void Start()
    {
        // This faces the sprite relative to the focus. Adding 90 degrees offsets the Atan2 angle
        // for a sprite whose forward is its local up axis.
        float angle = Mathf.Atan2(Focus.focusPos.y - transform.position.y, Focus.focusPos.x - transform.position.x) * Mathf.Rad2Deg + 90f;
        transform.localEulerAngles = new Vector3(0, 0, angle);
        // The formula matches FriendlyBullet's, so bullets orbit at the same rate as the orbiter
        // that fired them.
        thisRotationSpeed = (Mathf.PI / 2f) * GameState.playerStats.orbiterRotationBonusSpeed;
        if (GameState.playerStats.Skills.Contains("OrbiterOffense"))
        {
            StartCoroutine(BulletTime());
        }

    }
    IEnumerator BulletTime()
    {
        while (gameObject.activeSelf)
        {
            // Each wait is drawn fresh, somewhere between orbFireRate and twice that.
            float fireRate = Random.Range(GameState.playerStats.orbFireRate, (GameState.playerStats.orbFireRate)*2f);
            yield return new WaitForSeconds(fireRate);
            // A zero-degree rotation leaves rot equal to the orbiter's own rotation.
            Quaternion rot = transform.rotation * Quaternion.AngleAxis(0, Vector3.forward);
            PoolManager.Instance.SpawnFriendBullet(transform.position, rot);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameState.isPaused)
            return;
        transform.RotateAround(Focus.focusPos, Vector3.forward, thisRotationSpeed * Time.deltaTime);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<Bean>() != null)
        {
            Bean tBean = other.GetComponent<Bean>();

            if (tBean.sendToFocus == false)
            {
                tBean.GoToFocus();
            }
        }
    }
}
