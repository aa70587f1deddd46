/*
 * Pooled floating label that shows a damage amount or a status message, then shrinks, greys, fades
 * and drifts upward before returning itself to the PoolManager after two seconds. UpdateDamageText
 * sets the text and starting scale, and Update animates from there. firstLoad stays true until the
 * first Start, so the first enable skips event hookup and the reset, and Update does nothing
 * before then. Win and pause events despawn it early, and unpause restores its color.
 */
using UnityEngine;

public class DmgNumber : MonoBehaviour 
{
	UILabel uiLabel;
	float t;

	Color defaultColor;
	public bool isFocusDamageNumber;

	Vector3 defaultScale;
	Vector3 dmgScale;
	Vector3 startScale;
	int thisDmg;
	bool firstLoad = true;
	float scaleMultiplier = 1;

    void Awake()
    {
        uiLabel  = GetComponent<UILabel>();
        defaultScale = transform.localScale;
    }

    void OnEnable()
	{
		// On later enables the timer, scale and color baseline are reset so a pooled instance
		// starts fresh.
		if (!firstLoad)
		{
            UIManager.OnWin += DisableOnWin;
			UIManager.OnPauseLevelAndGUI += DisableOnWin;
			UIManager.OnUnpause += ReEnable;
			
			t = 0;
            transform.localScale = defaultScale;
            defaultColor = uiLabel.color;
		}
	}

    void OnDisable()
	{
		if (!firstLoad)
		{
            UIManager.OnWin -= DisableOnWin;
			UIManager.OnPauseLevelAndGUI -= DisableOnWin;
			UIManager.OnUnpause -= ReEnable;
			
			uiLabel.color = defaultColor;
		}
	}

    void Start()
    {
        if (!firstLoad)
            gameObject.SetActive (false);
		else
			firstLoad = false;
    }


	void DisableOnWin()
	{
		StopAllCoroutines();
		if (!isFocusDamageNumber)
			PoolManager.Instance.DeSpawnDmgNum();
		if (isFocusDamageNumber)
			PoolManager.Instance.DeSpawnFocusDmgNum();
        gameObject.SetActive(false);
	}
    void ReEnable()
    {
        uiLabel.color = defaultColor;
    }

	public void UpdateDamageText(int dmg)
	{
        // Values below -700 are status codes shown as fixed text and shrunk at half the usual
        // rate.
        if (dmg < -700)
        {
            if (dmg == -777)
            {
                uiLabel.text = "Power Down";
            }
            else if (dmg == -778)
            {
                uiLabel.text = "Power Restored";
            }
            else if (dmg == -779)
            {
                uiLabel.text = "Confused";
            }
            else if (dmg == -780)
            {
                uiLabel.text = "Confusion gone";
            }
            else if (dmg == -781)
            {
                uiLabel.text = "Tap Damage 2x";
            }
            else if (dmg == -782)
            {
                uiLabel.text = "Tap Damage 1x";
            }
            scaleMultiplier = .5f;
        }
        else
        {
            uiLabel.text = dmg.ToString();
            scaleMultiplier = 1;
        }

        dmgScale = defaultScale;
        thisDmg = dmg;

        // Normal numbers scale with size: 50 gives 50*0.01+0.2 = 0.7 of default, and anything
        // under 20 counts as 20, giving 0.4. A result above default, such as 1.1 for 90, is capped
        // at default. Focus numbers are 0.75 of default.
        if (!isFocusDamageNumber)
        {
            if (dmg <= 100)
            {
                if (dmg < 20)
                    thisDmg = 20;

                dmgScale = defaultScale * (thisDmg * .01f + .2f);

                if (dmgScale.x > defaultScale.x)
                    dmgScale = defaultScale;
            }
        }
        else
        {
            dmgScale =  dmgScale * .75f;
        }

        transform.localScale = dmgScale;
        startScale = dmgScale;
    }

	void Update()
	{
		if (GameState.isPaused || firstLoad)
			return;

		t += Time.deltaTime;

        transform.localScale = dmgScale;
		
		// Each frame removes 2% of the current scale (1% for status text) until it falls below a
		// quarter of its start size, so the shrink slows as it goes.
		if (transform.localScale.x >= .25f * startScale.x)
		    transform.localScale -= .02f * dmgScale * scaleMultiplier;
		
		if (transform.localScale.x <= .5f * startScale.x)
		    uiLabel.color = Color.gray;

		// Alpha falls linearly from 1 at t=0 to 0 at t=2, the same moment the label despawns.
		uiLabel.color = new Color(uiLabel.color.r, uiLabel.color.g, uiLabel.color.b, (Mathf.Lerp(1, 0, t*.5f)));
		transform.position += Vector3.up * .003f;
        transform.position = new Vector3(transform.position.x, transform.position.y, 0);

		if (t >= 2)
		{
			if (!isFocusDamageNumber)
				PoolManager.Instance.DeSpawnDmgNum();
			if (isFocusDamageNumber)
				PoolManager.Instance.DeSpawnFocusDmgNum();

			gameObject.SetActive(false);
		}

		// Carries the shrunken scale into the next frame's step so the shrink compounds.
		dmgScale = transform.localScale;
	}
}
