/*
 * Loads a scene by way of the Loading scene: Load creates a throwaway object whose coroutine
 * outlives the scene change, shows Loading for one frame, loads the target, then destroys itself.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    public static void Load(string name)
    {
        var go = new GameObject("LevelManager");
        var sc = go.AddComponent<LevelManager>();
        sc.StartCoroutine(sc.InnerLoad(name));
    }
    IEnumerator InnerLoad(string name)
    {
        DontDestroyOnLoad(gameObject);
        SceneManager.LoadScene("Loading");
        yield return null;
        SceneManager.LoadScene(name);
        Destroy(gameObject);
    }

}
