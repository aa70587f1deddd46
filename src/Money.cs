/*
 * Cheat keys that work only while debug mode is on: X adds skill points, and C and V add beans,
 * each refreshing the matching label.
 */
using UnityEngine;

//Money: use to cheat in skillpoints and cells (greenbeans)!

public class Money : MonoBehaviour {

    public int beanBoosterPack;

    void Update () {
		
        if(Input.GetKeyDown(KeyCode.X) && GameState.playerStats.debugModeOn)
        {
            Debug.Log("X adds money");
            GameState.playerStats.skillPoints += 5;
            SkillPtsLabel.UpdateSkillPtsLabel();
        }

        if (Input.GetKeyDown(KeyCode.C) && GameState.playerStats.debugModeOn)
        {
            Debug.Log("C adds lots cells");
            // With beanBoosterPack 5, C adds 50 beans and V adds 50,000; GetKeyDown makes each
            // press count once.
            GameState.playerStats.totalBeans += (beanBoosterPack * 10);
            BeanLabel.UpdateCellsLabel();
        }

        if (Input.GetKeyDown(KeyCode.V) && GameState.playerStats.debugModeOn)
        {
            Debug.Log("C adds TONSSS cells");
            GameState.playerStats.totalBeans += (beanBoosterPack * 10000);
            BeanLabel.UpdateCellsLabel();
        }
    }
}
