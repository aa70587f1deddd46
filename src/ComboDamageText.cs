/*
 * Shows the combo panel while the player is in excitement and holds the shared combo counters and
 * multipliers. While enabled, it listens to the Excitement start and end events and to both Enemy
 * kill events. Each kill raises killsInCombo and the level's highest combo, but the label changes
 * only while comboTime is set. The first start shows the labels, and every start raises both
 * multipliers. The end resets them and fades the sprite. Update rewrites the countdown each frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ComboDamageText : MonoBehaviour
{
	// Text values for cells and damage percentages.
	public UILabel damageLabel;
    public UILabel damageText;
    public UILabel cellsX;
    public UILabel damageX;

    // NEW DAMAGE COMBO LABEL
    private bool comboTime = false;
    /// <summary>
    /// Static and public, so the count is shared by every instance; Awake, DeactivateDamageLabel
    /// and EndExcitement reset it to 0.
    /// </summary>
    public static int killsInCombo = 0;
    private float currentlyDisplayedKillsInCombo;
    public static int highestComboDamageThisLevel = 0;

    // Multipliers for cells and damage.
    public static float cellsMultiplier = 1.0f;
	public static float damageMultiplier = 1.0f;
	private float defaultCellsMultiplier = 1.0f;
	private float defaultDamageMultiplier = 1.0f;



	// Components.
	private TweenAlpha thisTweenAlpha;
	private TweenPosition thisTweenPosition;
	private UISprite thisUISprite;


    void Awake()
    {
        killsInCombo = 0;
        cellsMultiplier = defaultCellsMultiplier;
        damageMultiplier = defaultDamageMultiplier;
        thisTweenAlpha = GetComponent<TweenAlpha>();
        thisTweenPosition = GetComponent<TweenPosition>();
        thisUISprite = GetComponent<UISprite>();
        thisTweenAlpha.style = UITweener.Style.Once;

    }

    void OnEnable()
    {
        // The highest combo resets on each enable, not only on load.
        highestComboDamageThisLevel = 0;
        Excitement.theExcitementEvent += StartExcitement;
		Excitement.theEndExcitementEvent += EndExcitement;
        Enemy.theDeadEnemyEvent += UpdateComboDamage;
        Enemy.bulletKillEvent += UpdateComboDamage;
    }
	
	void OnDisable()
	{
		Excitement.theExcitementEvent -= StartExcitement;
		Excitement.theEndExcitementEvent -= EndExcitement;
        Enemy.theDeadEnemyEvent -= UpdateComboDamage;
        Enemy.bulletKillEvent -= UpdateComboDamage;
        comboTime = false;
    }


	// Called by the delegate, when the player starts excitement.
	private void StartExcitement()
	{
        if (!comboTime)
        {
            currentlyDisplayedKillsInCombo = killsInCombo;
            comboTime = true;
            // comboTime is already true here, so this adds one to killsInCombo and writes the new
            // count to the label.
            UpdateComboDamage();
        
            if (!damageLabel.gameObject.activeSelf)
                damageLabel.gameObject.SetActive(true);
            if (!damageText.gameObject.activeSelf)
                damageText.gameObject.SetActive(true);
            if (!cellsX.gameObject.activeSelf)
                cellsX.gameObject.SetActive(true);
            if (!damageX.gameObject.activeSelf)
                damageX.gameObject.SetActive(true);
            thisTweenPosition.ResetToBeginning();
            thisTweenAlpha.style = UITweener.Style.PingPong;
            thisTweenAlpha.PlayForward();
        }

        // Setup the multipliers and set the percentage text.
        cellsMultiplier += .1f;
        damageMultiplier += GameState.playerStats.comboDmg;
        
        string cells = (Mathf.Floor(cellsMultiplier * 100)).ToString()+"%";
		string damage = (Mathf.Floor(damageMultiplier * 100)).ToString()+"%";
        cellsX.text = "Cells "+cells;
		damageX.text = "Damage "+damage;
	}

	public void DeactivateDamageLabel()
	{

        if (damageLabel.gameObject.activeSelf)
            damageLabel.gameObject.SetActive(false);
        if (damageText.gameObject.activeSelf)
            damageText.gameObject.SetActive(false);
        if (cellsX.gameObject.activeSelf)
            cellsX.gameObject.SetActive(false);
        if (damageX.gameObject.activeSelf)
            damageX.gameObject.SetActive(false);

        killsInCombo = 0;
	}

    // Called when the player ends excitement.
    private void EndExcitement()
    {
        // Multipliers reset on every end event, even when no combo was showing.
        cellsMultiplier = defaultCellsMultiplier;
        damageMultiplier = defaultDamageMultiplier;

        if (comboTime)
        {
            killsInCombo = 0;
            thisTweenAlpha.style = UITweener.Style.Once;
            StartCoroutine(FadeOut());
            comboTime = false;
        }
    }

    IEnumerator FadeOut()
    {
        thisUISprite.alpha = 1f;
        float targetAlpha = 1f;
        yield return new WaitForSeconds(1f);
        while (targetAlpha > 0)
        {
            // Lerp(0, 1, t) equals t for t in 0–1, so alpha drops by the frame time each frame and
            // fades from 1 to 0 in about a second, after the 1 s hold.
            targetAlpha -= Mathf.Lerp(0, 1f, Time.deltaTime);
            thisUISprite.alpha = targetAlpha;
            yield return null;
        }
    }

    void UpdateComboDamage()
    {

        killsInCombo++;
        
        if (comboTime)
        {
            damageLabel.text = "" + (killsInCombo);
        }

        UpdateHighestCombo();
    }

    void TallyCombo()
    {
        if (damageLabel.gameObject.activeSelf && currentlyDisplayedKillsInCombo < killsInCombo)
        {
            // Lerping toward one past the target lets the shown number cross killsInCombo in
            // finite time; it is then clamped. For example, shown 3, kills 5 and a 0.02 s frame
            // give 3 + 3·0.02 = 3.06.
            currentlyDisplayedKillsInCombo = Mathf.Lerp(currentlyDisplayedKillsInCombo, killsInCombo + 1, Time.deltaTime);
            if (currentlyDisplayedKillsInCombo >= killsInCombo)
            {
                currentlyDisplayedKillsInCombo = killsInCombo;
            }
            damageLabel.text = "" + (int)currentlyDisplayedKillsInCombo;
        }
    }

    void UpdateHighestCombo()
    {
        if(highestComboDamageThisLevel < killsInCombo)
            highestComboDamageThisLevel = killsInCombo;
    }

    void UpdateCountdown()
    {
        if (Excitement.buzzKillTimer > 0f)
        {
            // F2 shows two decimals, so 2.5 becomes Combo: 2.50; a timer of exactly 0 leaves the
            // text as it was.
            damageText.text = "Combo: " + Excitement.buzzKillTimer.ToString("F2");
        }
        else if(Excitement.buzzKillTimer < 0f)
            damageText.text = "Combo: 0";
    }

    void Update()
    {
        UpdateCountdown();
    }

}
