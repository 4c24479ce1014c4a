using UnityEngine;
using Managers;

/// <summary>
/// Starts the named sound at volume 0.4 as soon as the object wakes.
/// </summary>
public class MusicToggle : MonoBehaviour {

    [SerializeField] private string musicName;

	void Awake ()
    {
        AudioManager.PlaySound(musicName, 0.4f);	
	}
}
