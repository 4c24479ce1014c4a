using UnityEngine;
using UnityEngine.UI;
using Managers;

[RequireComponent(typeof(Button))]
public class ClickSound : MonoBehaviour
{
    [SerializeField] private string clickSoundName = "Click";
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Button>().onClick.AddListener(() => {
            // 1 is the volume, so this picks the pooled overload.
            AudioManager.PlaySound(clickSoundName, 1);
        });
    }
}
