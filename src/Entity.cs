/*
 * Base behaviour for pooled game objects that have hit points and a 2D sprite. Awake caches the
 * camera's Shake component and the sprite's starting color. Each enable restores full hp and
 * clears the flash state, and each disable puts the default color back and stops coroutines. A
 * subclass calls StartFlashColors to arm a hit flash, and Update then drives FlashColors each
 * frame until the flash window runs out. Pausing, or the focusDead player state, freezes both
 * Update and FixedUpdate.
 */
using UnityEngine;
using System.Collections;

public class Entity : MonoBehaviour 
{
	public int maxHp;
	public int hp;

	//Components
	protected Transform thisTransform;
	/// <summary>
	/// Stays true until Start runs, so a subclass can tell the first activation, whose OnEnable
	/// comes before Start, from later re-enables out of a pool.
	/// </summary>
	protected bool firstLoad = true;
	protected bool isActive;
	protected tk2dSprite thisSprite;
	
	protected Color collideColor = new Color(1, 1, 1, 0.28f);
	protected Color brightFlashColor = Color.white;

	protected bool flashing;
	protected Color defaultColor;

	bool colorFlop;

	float flashTimer;
	float flashRateTimer;
	float flashRate = 0.05f;
	float flashTime = 0.35f;
	protected bool ableToFlash = true;

	public bool speedUpFlashOverTime;

	public bool worriedAboutOverlap;

	protected Shake shake;

	public bool discludeFromKillsThisPlay;

	public virtual void Awake()
	{
		thisTransform = transform;
	
		shake = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Shake>();

		if (gameObject.GetComponent<tk2dSprite>() != null)
		{
			thisSprite = gameObject.GetComponent<tk2dSprite>();
		
			// Captured once, so every later reset in OnEnable, OnDisable and StopFlashing goes
			// back to this color.
			defaultColor = thisSprite.color;
		}

		else
		{
			Debug.LogError (gameObject.name + " doesn't have a sprite");
		}
	}

	public virtual void OnEnable()
	{
		hp = maxHp;
		
		// When worriedAboutOverlap is set, the color is left as it was on re-enable, so an overlap
		// tint set elsewhere survives.
		if (gameObject.GetComponent<tk2dSprite>() != null && !worriedAboutOverlap)
		{
			thisSprite.color = defaultColor;
		}

		flashing = false;
		ableToFlash = true;
		isActive = true;
		flashTimer = 0;
	}
	
	public virtual void OnDisable()
	{
		if (gameObject.GetComponent<tk2dSprite>() != null)
		{
			thisSprite.color = defaultColor;
		}
		
		// Disabling also cancels any pending ControlFlashTime wait, so its flashing = false never
		// lands on a re-enabled object.
		StopAllCoroutines();
	}
	
	public virtual void Start()
	{
		firstLoad = false;
	}
	
	//Flashing
	protected void StartFlashColors()
	{
		if (!gameObject.activeSelf)
		{
			return;
		}
		
		// Both timers are zeroed even if a flash is already running, so a new hit restarts the
		// full 0.35 s window.
		flashTimer = 0;
		flashRateTimer = 0;
		
		if (ableToFlash)
		{
			flashing = true;
		}
	}	

	public IEnumerator ControlFlashTime(float flashTime)
	{
		yield return new WaitForSeconds(flashTime);
		flashing = false;
	}
	
	void FlashColors()
	{
		flashTimer += Time.deltaTime;
				
		if (flashTimer < flashTime)
		{					
			flashRateTimer += Time.deltaTime;
		
			// The overshoot past 0.05 s is dropped when the timer resets, so the color swaps at
			// most seven times in a 0.35 s flash.
			if (flashRateTimer > flashRate)
			{
				colorFlop = !colorFlop;		
				
				if (colorFlop)
					thisSprite.color = collideColor;
				
				else
					thisSprite.color = brightFlashColor;
					
				flashRateTimer = 0;
			}			
		}
		
		else
		{
			StopFlashing();
		}
	}
	
	public void StopFlashing()
	{
		flashing = false;
		GetComponent<tk2dSprite>().color = defaultColor;
	}	
	
	//Loops
	public virtual void Update()
	{
		// Returning here also freezes flashTimer, so a flash resumes where it left off after
		// unpausing.
		if (GameState.isPaused || GameState.playerStats.focusDead)
		{
			return;
		}
		
		if (flashing)
		{
			FlashColors();
		}
	}
	
	public virtual void FixedUpdate()
	{
		if (GameState.isPaused || GameState.playerStats.focusDead)
		{
			return;
		}
	}
}
