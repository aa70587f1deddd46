/*
 * Runs a boss that repeatedly teleports to random attack positions, turns toward Focus.focusPos
 * and fires one of five patterns. PickRandomBehavior chooses a pattern different from the previous
 * one and starts its coroutine. Every pattern coroutine ends by calling PickRandomBehavior again,
 * except the spiral, which loops until TimerBeforeSwitching stops it after 10 s and then picks the
 * next one. Dead stops all coroutines and hides the spiral particles.
 */
using UnityEngine;
using System.Collections;
public class Bastion : Boss {

	IEnumerator pattern1;
	IEnumerator pattern2;
	IEnumerator pattern3;
	IEnumerator pattern4;
	IEnumerator pattern5;

	IEnumerator timer;
	
	public Transform shootPoint;
	public GameObject oscillationBullet;
	public GameObject bulletBundle;
	public GameObject bullet;
	public GameObject sinewaveBullet;
	public GameObject speedupBullet;
	
	float angle;
	
	Vector2 startPoint;
	Vector2 goalPoint;
	
	int previousPattern;

	private float xOffset = 100;
	private float yOffset = 50;
	public float rotation;
	public ParticleSystem spiralCharge;
	public ParticleSystem spiralBulletCast;
	public ParticleSystem shotgunCharge;

	int spawnAmount;

	/// <summary>
	/// Spiral shape: awayStep = radius / (coils·2π) ≈ 100000 / 6283 ≈ 15.9 units per radian. The
	/// first bullet sits at theta = chord / awayStep ≈ 40.8 rad, which places it exactly chord =
	/// 650 units from the centre.
	/// </summary>
	private float radius = 100000f;
	private float coils = 1000f;
	private float chord = 650f;


    SpawnManager spawnManager;

	public override void Awake()
	{
		base.Awake();
		pattern1 = FireOscillationBullets();
		pattern2 = ShotgunBlast();
		previousPattern = 0;
        spawnManager = GameObject.FindGameObjectWithTag("WavesManager").GetComponent<SpawnManager>();
	}
	
	public override void Start()
	{
		base.Start();
        // The opening sequence runs only when this is not the first load or the boss is set to
        // start active. It hides the boss after 3 s and starts the first pattern 1 s later.
        if (!firstLoad || startsActive)
        {
            Vector2 randomPos = GetRandomAttackPosition(xOffset, yOffset);
            PoolManager.Instance.SpawnDisappearAnimation(randomPos);
            parentTransform.transform.position = randomPos;
            FaceFocus();
            Invoke("Disappear", 3f);
            Invoke("PickRandomBehavior", 4f);
        }
	}	

	void FaceFocus()
	{
		startPoint = transform.position;
		Vector2 directionVector = Focus.focusPos;

		float yRange = directionVector.y - startPoint.y;
		float xRange = directionVector.x - startPoint.x;

		// To get the angle we must use Atan2. Note that Mathf uses Radians as paramaters by default. 
		// Avoid applying the arctan function (mathf.atan) directly as it loses information about the signed values.
		float angleInRadians = Mathf.Atan2(yRange, xRange);

		// The Atan value must then be converted back to degrees.
		float angleInDegree = angleInRadians * Mathf.Rad2Deg;
		// Subtracting 90 points the sprite's local up axis at the focus: a focus straight to the
		// right gives Atan2 = 0°, so the z rotation is −90°, turning +y onto +x.
		float finalRotation = angleInDegree - 90;

		transform.rotation = Quaternion.Euler(0, 0, finalRotation);
	}


	void PickRandomBehavior()
	{		
		// Rerolls only while pattern matches the last choice, so a pattern value that already
		// differs is used without rolling.
		while (pattern == previousPattern)
		{
			pattern = Random.Range(1, 6);
		}
		
		previousPattern = pattern;
		switch (pattern)
		{
		case 1:
			
			pattern1 = FireOscillationBullets();
			StartCoroutine(pattern1);
			
			break;
		case 2:
			
			pattern2 = ShotgunBlast();
			StartCoroutine(pattern2);
			
			break;
		case 3:
			
			pattern3 = FireSinewaveBullet();
			StartCoroutine(pattern3);
			
			break;
		case 4:
			
			pattern4 = FireSpeedupBullet();
			StartCoroutine(pattern4);
			
			break;
		case 5:
			// Integer Random.Range excludes the max, so roll is 1 or 2. A 1 picks again, and since
			// previousPattern is now 5, the retry cannot land on 5.
			int roll = Random.Range(1, 3);
			// Below 40% of its health the spiral is forced.
			if (hp < maxHp * 0.4f)
			{
				roll = 2;
			}
			if (roll == 1)
			{
				PickRandomBehavior();
			}
			else
			{
				// The spiral loops for as long as the boss is active, so the timer started next is
				// what ends it. It is stored in pattern3 so that the timer can stop it.
				pattern3 = SpiralBullets();
				StartCoroutine(TimerBeforeSwitching(10f));
				StartCoroutine(pattern3);
			}
			break;
		}
	}
	
	IEnumerator TimerBeforeSwitching(float time)
	{
		yield return new WaitForSeconds(time);
		StopCoroutine(pattern3);
		Disappear();
		yield return new WaitForSeconds(8f - PercentageOfHealthAdjustment(0f, 5f));
		PickRandomBehavior();
	}
	
	IEnumerator FireOscillationBullets()
	{
		yield return new WaitForSeconds(0.3f);
		for (int i = 0; i < SpawnByPercentageOfHealth(2, 1); i++)
		{
			Vector2 newPos = GetRandomAttackPosition(xOffset, yOffset);
            PoolManager.Instance.SpawnDisappearAnimation(newPos);
			yield return new WaitForSeconds(0.3f);
			parentTransform.transform.position = newPos;
			FaceFocus();
	        SFXHelper.PlaySFX(SFX.instance.jetShoot, 0.75f);
			PoolManager.Instance.SpawnOscillationBullet (shootPoint.position);
			yield return new WaitForSeconds(0.3f);
			Disappear();
		}
		yield return new WaitForSeconds(1f);		
		PickRandomBehavior();
	}
	
	
	IEnumerator ShotgunBlast()
	{
        Vector2 newPos = GetRandomAttackPosition(xOffset, yOffset);
        PoolManager.Instance.SpawnDisappearAnimation(newPos);
		yield return new WaitForSeconds(0.3f);
		parentTransform.transform.position = newPos;
		FaceFocus();	
		float timeToReact = PercentageOfHealthAdjustment(0f, 2f);
		// The bar covers the whole wait that follows: the reaction time, the 1 s pause, 0.4 s and
		// 4 s.
		StartTimerBar(timeToReact + 1f + 0.4f + 4f);
		shotgunCharge.Play();
		SFXHelper.PlaySFX(SFX.instance.jetCharge, 0.75f);
		yield return new WaitForSeconds(timeToReact);
		shotgunCharge.Stop();
		yield return new WaitForSeconds(1f);			
        SFXHelper.PlaySFX(SFX.instance.shotgunShoot, 0.25f);
        PoolManager.Instance.SpawnShotgunBundle(shootPoint.position);
		yield return new WaitForSeconds(0.4f);		
		yield return new WaitForSeconds(4f);
		Disappear();
		PickRandomBehavior();
	}
	
	IEnumerator FireSinewaveBullet()
	{
		// Clamped to at least 1; the same count is spawned again in a second volley 0.4 s later.
		spawnAmount = SpawnByPercentageOfHealth(13, 5) - 3;
		if (spawnAmount < 1)
		{
			spawnAmount = 1;
		}
		
		yield return new WaitForSeconds(0.3f);
		for (int i = 0; i < spawnAmount; i++)
		{
            spawnManager.Spawn(SpawnManager.EnemyName.sinewaveBullet, 2);
		}		
		yield return new WaitForSeconds(0.4f);

		for (int i = 0; i < spawnAmount; i++)
        {
            spawnManager.Spawn(SpawnManager.EnemyName.sinewaveBullet, 2);
        }
		yield return new WaitForSeconds(3f);
		Disappear();
		
		PickRandomBehavior();
	}
	
	
	IEnumerator FireSpeedupBullet()
	{
		spawnAmount = SpawnByPercentageOfHealth(12, 1) - 3;
		if (spawnAmount < 1)
		{
			spawnAmount = 1;
		}
		
		for (int i = 0; i < spawnAmount; i++)
		{
			forecastManager.ForecastLeftandRight();
            SFXHelper.PlaySFX(SFX.instance.rapidShoot, 0.75f);
            spawnManager.Spawn(SpawnManager.EnemyName.speedUpBullet, 1);
            yield return new WaitForSeconds(1f);
		}
		
		yield return new WaitForSeconds(3f);
		PickRandomBehavior();
	}
	
	IEnumerator SpiralBullets()
	{
		Vector2 newPos = GetRandomAttackPosition(xOffset, yOffset);
        PoolManager.Instance.SpawnDisappearAnimation(newPos);
		yield return new WaitForSeconds(0.3f);
		parentTransform.transform.position = newPos;
		FaceFocus();
        // 0.3 s of the 10 s spiral timer have already passed at this point, so the bar shows the
        // remaining 9.7 s.
        StartTimerBar(9.7f);
		SFXHelper.PlaySFX(SFX.instance.charge, 0.15f);

		if (!spiralCharge.gameObject.activeSelf)
		{
			spiralCharge.gameObject.SetActive(true);
		}
		if (!spiralCharge.isPlaying)
		{
			spiralCharge.Play();
		}

		yield return new WaitForSeconds(4f);

		if (spiralCharge.gameObject.activeSelf)
		{
			spiralCharge.gameObject.SetActive(false);
        }
		SFXHelper.PlaySFX(SFX.instance.electricBarrierUp, 0.75f);

		if (!spiralBulletCast.gameObject.activeSelf)
		{
			spiralBulletCast.gameObject.SetActive(true);
		}
		if (!spiralBulletCast.isPlaying)
		{
			spiralBulletCast.Play();
		}
		
		
		while (spiralBulletCast.isPlaying)
		{
			yield return null;
		}

		if (spiralBulletCast.gameObject.activeSelf)
		{
			spiralBulletCast.gameObject.SetActive(false);
        }
		
		
		// Archimedean Spiral is given as r = a + b * angle
		
		float thetaMax = coils * 2 * Mathf.PI;
		float awayStep = radius/thetaMax;
		float theta = chord/awayStep;
		// The centre is captured once, so the spiral stays around where the focus was when it
		// began; rotation turns the whole spiral.
		Vector2 center = Focus.focusPos;
		while (gameObject.activeSelf)            
		{                
			float away = awayStep * theta;
			float around = theta + rotation;
			float x = center.x + Mathf.Cos(around) * away;
			float y = center.y + Mathf.Sin(around) * away;
			
			PoolManager.Instance.SpawnSpiralBullet (new Vector2(x,y));
			SFXHelper.PlaySFX(SFX.instance.rotatorShot, 0.25f);

			yield return new WaitForSeconds(PercentageOfHealthAdjustment(0.075f, 0.5f));
			
			// Chooses the angle step δ so that the arc swept, away·δ + awayStep·δ²/2, equals
			// chord, which spaces bullets about 650 units apart along the curve. On the first step
			// away = 650, which gives δ ≈ 0.99 rad.
			float delta = (-2 * away + Mathf.Sqrt(4 * away * away + 8 * awayStep * chord)) / (2 * awayStep);
			
			theta += delta;        
		}			
	}	
	
	
override public void Dead(bool silent)
{
	// Stopping every coroutine on this component ends the running pattern and the spiral timer, so
	// none of them calls PickRandomBehavior after death.
	StopAllCoroutines();
	if (spiralCharge.gameObject.activeSelf)
		spiralCharge.gameObject.SetActive(false);
	if (spiralBulletCast.gameObject.activeSelf)
		spiralBulletCast.gameObject.SetActive(false);
	base.Dead(silent);
}	
}
