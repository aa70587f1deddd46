/*
 * Exposes a new-game button field and an empty StartGame method.
 */
using UnityEngine;

public class IntroScreenManager : MonoBehaviour 
{
	public UIButton newGameBtn;

	public void StartGame()
	{
	}
}
