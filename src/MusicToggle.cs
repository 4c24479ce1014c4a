using UnityEngine;
using Managers;

/// <summary>
/// Starts the named music at volume 0.4 as soon as the object wakes; music already playing goes on.
/// </summary>
public class MusicToggle : MonoBehaviour {

    [SerializeField] private string musicName;

	void Awake ()
    {
        AudioManager.PlayMusic(musicName, 0.4f);	
	}
}
