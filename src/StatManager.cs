/*
 * Fills the stat labels once in Start from GameState.playerStats, so later stat changes do not
 * show until the component starts again. Level stats read "Level N", durations end in " secs", and
 * fractional bonuses are multiplied by 100 and shown with a leading "+" and "%".
 */
using UnityEngine;

public class StatManager : MonoBehaviour {

	public UIGrid statGrid;

	public UILabel maxHp;
	//Tap
	public UILabel chargeSpeed;
	public UILabel tapRadius;
	public UILabel baseDmg;
	public UILabel upTime;
	public UILabel length;
	public UILabel fuel;
	//BombStats
	public UILabel bombSlow;
	public UILabel bombSlowTime;
	public UILabel bombArea;
	public UILabel explodeSpeed; 
	public UILabel setSpeed;
	public UILabel slowDmg;
	public UILabel totalHarvesters;
	public UILabel harvesterSpeed;
	public UILabel impactLevel;
	public UILabel totalOrbiters;
	public UILabel orbiterDefenseDamage;
	public UILabel orbiterSpeed;

	public UILabel comboTime;

	//Using player stats to fill this
	void Start () 
	{
		//Health
		maxHp.text = GameState.playerStats.maxHp.ToString();
		//Cherry
		baseDmg.text = GameState.playerStats.strikeBase.ToString();
		tapRadius.text ="Level "+ GameState.playerStats.tapRadiusLevel.ToString();
		chargeSpeed.text = "Level " + GameState.playerStats.tapChargeSpeedLevel.ToString();

		//Barrier
		length.text = "Level "+GameState.playerStats.maxBarrierLengthLevel.ToString();
		fuel.text = "Level "+GameState.playerStats.maxBarrierFuelLevel.ToString();
		upTime.text =  GameState.playerStats.barrierLongevity.ToString()+" secs";

		//BombStats
		bombSlow.text = "+"+((GameState.playerStats.slowPercentage-GameState.playerStats.defaultSlowPercentage)*100f).ToString()+"%";
		bombSlowTime.text = GameState.playerStats.slowTime.ToString()+" secs";
		bombArea.text = "Level " + GameState.playerStats.bombAreaLevel.ToString(); 
		explodeSpeed.text = GameState.playerStats.bombExplodeTime.ToString()+" secs";
		// A bombSetFaster of 0.25 reads "+25%"; slowDmg formats bombDamageUp the same way.
		setSpeed.text = "+"+(GameState.playerStats.bombSetFaster*100f).ToString()+"%";
		slowDmg.text = "+"+(GameState.playerStats.bombDamageUp*100f).ToString()+"%";
		//New harvester
		totalHarvesters.text = GameState.playerStats.totalHarvesters.ToString();
		harvesterSpeed.text = "Level " + GameState.playerStats.harvesterSpeedLevel.ToString();
		impactLevel.text = "Level " + GameState.playerStats.harvesterDmgLevel.ToString();

		totalOrbiters.text = GameState.playerStats.totalOrbiters.ToString();
		orbiterDefenseDamage.text = GameState.playerStats.orbiterDefenseDamage.ToString();
		orbiterSpeed.text = "Level "+GameState.playerStats.orbiterSpeedLevel.ToString();

		// comboTime is shown as added seconds with a leading "+".
		comboTime.text = "+"+GameState.playerStats.comboTime.ToString()+ " secs";

	}
}
