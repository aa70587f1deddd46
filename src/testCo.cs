/*
 * With debugModeOn, the H key toggles Time.timeScale between 0 and 1, and each pause starts a
 * coroutine that logs five frames then waits.
 */
using UnityEngine;
using System.Collections;

public class testCo : MonoBehaviour {

	bool pause;

	IEnumerator TestCoroutine()
	{
		for (int i = 0; i < 5; ++i) 
		{
			print("frame "+i);
			yield return null;
		}
		print ("start delay 5 s");
		// WaitForSeconds uses scaled time, so while timeScale is 0 the delay does not finish until
		// play resumes.
		yield return new WaitForSeconds (5);
		print ("delay ended");
	}
	void Update () 
	{
		if (Input.GetKeyDown (KeyCode.H) && GameState.playerStats.debugModeOn)
		{
			print ("pause");
			pause = !pause;
			if (pause) 
			{
				Time.timeScale = 0;
				StartCoroutine (TestCoroutine ());
			} 
			else 
			{
				Time.timeScale = 1;
			}
				
		}
	}
}
