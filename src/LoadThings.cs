/*
 * Spawns the music object on Awake unless one tagged MusicThing already exists.
 */
using UnityEngine;

public class LoadThings : MonoBehaviour {
    public GameObject musicThing;
    private void Awake()
    {
        if(GameObject.FindGameObjectWithTag("MusicThing") == null)
        {
            Instantiate(musicThing);
        }

    }
}
