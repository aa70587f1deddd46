/*
 * A pooled bullet that flies forward while also orbiting the focus, which traces a spiral. Every 5
 * seconds it checks whether it has left a fixed box and, if so, deactivates and despawns itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendlyBullet : MonoBehaviour
{
    bool checkPosition;
    public float speed = 120f;
    float thisRotationSpeed;
    bool firstLoad = true;
    
    
    /// <summary>
    /// Start runs once, after the first OnEnable. That OnEnable therefore skips the bounds loop,
    /// and the bullet is then parked inactive until the pool enables it.
    /// </summary>
    void Start()
    {
        firstLoad = false;
        
        // RotateAround takes degrees, so this is about 1.57 degrees per second multiplied by the
        // bonus.
        thisRotationSpeed = (Mathf.PI / 2f) * GameState.playerStats.orbiterRotationBonusSpeed;

        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (!firstLoad)
        {
            StartCoroutine(CheckForOutOfBounds());
        }
    }

    IEnumerator CheckForOutOfBounds()
    {
        checkPosition = true;
        while (checkPosition)
        {
            yield return new WaitForSeconds(5f);
            // Leaving the box is only noticed on these 5-second checks, so a bullet can stay
            // off-screen for up to 5 seconds.
            if (Mathf.Abs(transform.position.x) > 2500f || Mathf.Abs(transform.position.y) > 2000f)
            {
                Dead();
            }
        }

    }

    public void Dead()
    {
        
        gameObject.SetActive(false);
        PoolManager.Instance.DespawnFriendBullet();
    }

    private void Update()
    {
        if (GameState.isPaused)
            return;
        // Moving along local up first and then rotating about focusPos combines outward flight
        // with orbiting.
        transform.Translate(Vector3.up * speed * Time.deltaTime);
        transform.RotateAround(Focus.focusPos, Vector3.forward, thisRotationSpeed * Time.deltaTime);
    }
}
