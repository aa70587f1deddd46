/*
 * Jitters this transform's local position around originPosition each unpaused frame, scaled by
 * shakeIntensity plus infiniteShake. Shaker adds a timed burst that a coroutine takes back after
 * shakeTime, while ShakeForever adds lasting intensity until EndShakeForever or EndShake clears
 * it. When thisIsTheCamera is not set, each shake request re-reads the origin from the current
 * position; when it is set, the camera's world position snaps to (0, 0, -10) whenever no shake is
 * active.
 */
using UnityEngine;
using System.Collections;

public class Shake : MonoBehaviour 
{
	public bool thisIsTheCamera;

	[HideInInspector]
	public Vector2 originPosition;
	public float shakeIntensity;
	public bool timeToShake=true;
	public bool buildShakeOverTime;
	public float maxShakeIntensity = 100f;
	public float shake_build = 0.2f;
	public float shakeTime = 0.5f;

	private float shakeTimer = 0f;
	public float infiniteShake = 0f;

	private float defaultZ;

	public bool shakeOnLoad;

	private Transform cameraTransform;

	void Awake ()
	{
		// Initialize timeToShake
		timeToShake=true;
		// Cache camera component
		cameraTransform = transform;
	}

	void OnEnable () 
	{
		// Initialize camera shaking
		shakeIntensity = 0f;
		// OnEnable runs before Start, so defaultZ is still unset here and is filled in Start.
		originPosition = cameraTransform.localPosition;

		//Set if shake on start
		if(shakeOnLoad)
		{
			ShakeForever (.0001f);
		}
	}

	void Start()
	{
		defaultZ = cameraTransform.localPosition.z;
	}

	public void Shaker(float amount)
	{
		if(!thisIsTheCamera)
		{
			originPosition = cameraTransform.localPosition;
		}
		timeToShake = true;
		// Each burst waits shakeTime seconds, and overlapping bursts each remove only their own
		// amount.
		shakeTimer = shakeTime;
		
		StartCoroutine(ShakeTime(amount));
	}

	public void ShakeForever(float shakeForeverIntensity)
	{
		if(!thisIsTheCamera)
		{
			originPosition = cameraTransform.localPosition;
		}
		// The cap is tested before adding, so it can be passed by one step, for example 6.9 plus
		// 0.5 gives 7.4.
		if(infiniteShake <= 7f)
		{
			infiniteShake += shakeForeverIntensity;
		}
	}

	public void EndShakeForever()
	{
		infiniteShake = 0f;
	}

	IEnumerator ShakeTime(float shakeAmount)
	{
		shakeIntensity += shakeAmount;

		// With intensity at 18, a burst of 5 is clamped to 20, and after the wait 5 is taken off,
		// leaving 15.
		if(shakeIntensity > 20f)
		{
			shakeIntensity = 20f;
		}

		// After the wait, shaking goes on only if other bursts still add intensity beyond this one
		// or infiniteShake is positive.
		yield return new WaitForSeconds(shakeTimer);
		//only shake for a certain amount of time
		timeToShake = shakeIntensity > shakeAmount || infiniteShake > 0;
		//slowly lessen shake
		shakeIntensity -= shakeAmount;
		// Once no burst intensity remains, the position returns to the origin at defaultZ.
		if (shakeIntensity<=0) 
		{
			shakeIntensity=0;
			//setting back to origin position
			cameraTransform.localPosition=new Vector3(originPosition.x,originPosition.y,defaultZ);
		}
	}

	public void EndShake()
	{
		cameraTransform.localPosition = new Vector3(originPosition.x,originPosition.y,defaultZ);
		shakeIntensity = 0f;
		infiniteShake = 0f;
	}

	void Update()
	{
		if (timeToShake && !GameState.isPaused) 
		{
			// The x and y offsets come from two separate unit-circle samples.
			cameraTransform.localPosition=new Vector3(originPosition.x+Random.insideUnitCircle.x*(shakeIntensity+infiniteShake),originPosition.y+Random.insideUnitCircle.y*(shakeIntensity+infiniteShake),defaultZ);
			//build up shake over time
			if(buildShakeOverTime)
			{
				// Growth is per frame, so a shake_build of 0.2 at 60 frames per second adds 12
				// each second until maxShakeIntensity.
				if(shakeIntensity < maxShakeIntensity)
				{
					shakeIntensity += shake_build;
				}
				else
				{
					shakeIntensity = maxShakeIntensity;
				}
			}
		}

		if(thisIsTheCamera)
		{
			// The camera snaps to (0, 0, -10) whenever no shake runs, whatever
			// originPosition holds.
			if (((shakeIntensity<=0 && infiniteShake<=0) || !timeToShake)) 
			{
				//setting back to origin position
				if(cameraTransform.position != new Vector3(0, 0, -10))
				{
					cameraTransform.position=new Vector3(0,0,-10);
				}
			}
		}
	}
}
