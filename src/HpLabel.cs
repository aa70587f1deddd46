/*
 * Shows the player's hp in the attached label every frame, first clamping negative hp to zero in
 * the shared player stats.
 */
using UnityEngine;

public class HpLabel : MonoBehaviour {

    UILabel lbl;

    void Start()
    {
        lbl = GetComponent<UILabel>();
    }

	void Update () 
	{
        if(GameState.playerStats.hp < 0)
        {
            GameState.playerStats.hp = 0;
            lbl.text = GameState.playerStats.hp.ToString();
        }
        if(GameState.playerStats.hp >= 0)
            lbl.text = GameState.playerStats.hp.ToString();
	}
}
