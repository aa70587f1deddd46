/*
 * A short-lived projectile that flies forward for 0.25 seconds, then spawns a bomb collider where
 * it stands and returns itself to the pool.
 */
using UnityEngine;
using System.Collections;

public class MiniBoomer : MonoBehaviour {

    public float speed = 100000f;
  

    Transform thisTransform;
    WaitForSeconds blowUpTime;
    
	// Use this for initialization
	void Awake ()
    {

        thisTransform = transform;
        // Cached once and reused on every enable.
        blowUpTime = new WaitForSeconds(0.25f);

    }

    void OnEnable()
    {
        StartCoroutine(BlowUpTimer());
    }

    IEnumerator BlowUpTimer()
    {
        yield return blowUpTime;
        PoolManager.Instance.SpawnBombCollider(transform.position, 777f);
        PoolManager.Instance.DespawnMiniBoomer();
        gameObject.SetActive(false);
    }
	
	void FixedUpdate ()
    {
        thisTransform.Translate(Vector2.up * speed * Time.deltaTime);
	}
}
