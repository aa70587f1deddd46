/*
 * Exposes this scene's LevelData asset; UIManager finds it by tag.
 */
using UnityEngine;

public class LevelDataHolder : MonoBehaviour {

    public LevelData levelData;

}
