/*
 * Mutes or unmutes all AudioSource components on each of the listed background-music objects.
 */
using UnityEngine;

public class BGMusicController : MonoBehaviour {

    public GameObject[] bgmObjects;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Each source's mute is set to the inverse of isMusicOn, so passing true makes every source
    /// audible.
    /// </summary>
    public void muteBGMusic(bool isMusicOn)
    {
        for (int index = 0; index < bgmObjects.Length; index++)
        {
            AudioSource[] audioSource = bgmObjects[index].GetComponents<AudioSource>();
            for (int index1 = 0; index1 < audioSource.Length; index1++)
            {
           
                audioSource[index1].mute = !isMusicOn;
            }
        }
    }
}
