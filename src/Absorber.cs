/*
 * Drives an enemy that slides horizontally and, on touching a side wall, reverses its horizontal
 * direction and moves vertically for a random 0.1–0.5 s before sliding again. The current movement
 * lives in behaviorDelegate, which FixedUpdate invokes each physics step. Wall triggers swap
 * GoSideways out for GoVertical, and VerticalTimer swaps them back. Top and bottom walls flip the
 * vertical direction, and StartClearSwipe is called on any SwipeCollider it touches.
 */
using UnityEngine;
using System.Collections;

public class Absorber : Enemy
{

	delegate void BehaviorDelegate();
	BehaviorDelegate behaviorDelegate;
	Rigidbody2D rigi;
	public int verticalSpeed = 10000;

	public override void Awake()
	{
		base.Awake();
		rigi = GetComponent<Rigidbody2D>();
	}

    public override void OnEnable()
	{
        base.OnEnable();
		// Assignment replaces the whole invocation list, so every enable starts in sideways mode.
		behaviorDelegate = GoSideways;
        
	}

	void GoSideways()
	{
		rigi.velocity = new Vector2(-speed, 0f) * Time.deltaTime;
	}

	void GoVertical()
	{
		rigi.velocity = new Vector2(0f, verticalSpeed) * Time.deltaTime;
	}

	IEnumerator VerticalTimer()
	{
		float randomTime = Random.Range(0.1f, 0.5f);
		yield return new WaitForSeconds(randomTime);
		behaviorDelegate -= GoVertical;
		behaviorDelegate += GoSideways;
	}

	public override void FixedUpdate()
	{
		base.FixedUpdate();

		if(behaviorDelegate != null)
		{
			behaviorDelegate();
		}
	}

    override public void Dead(bool silent)
	{
        PoolManager.Instance.DespawnAbsorber();
        base.Dead(silent);
	}

    /* OnTriggerEnter is called when the Collider other enters the trigger (2D physics only).*/
    public override void OnTriggerEnter2D(Collider2D other)
    {
        base.OnTriggerEnter2D(other);

        if (other.GetComponent<SwipeCollider>() != null)
        {
            other.GetComponent<SwipeCollider>().StartClearSwipe();
        }

        if (other.name == "Wall-Left" || other.name == "Wall-Right")
        {
            speed *= -1;
            behaviorDelegate -= GoSideways;
            behaviorDelegate += GoVertical;
            StartCoroutine(VerticalTimer());
        }
        if (other.name == "Wall-Top" || other.name == "Wall-Bottom")
        {
            verticalSpeed *= -1;
        }
    }
}
