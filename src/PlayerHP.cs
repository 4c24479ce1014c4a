using UnityEngine;

/// <summary>
/// The player's lives in a mission; MissionController takes one for each missed order.
/// </summary>
public class PlayerHP : MonoBehaviour
{
    public static PlayerHP instance;
    public int hp = 3;

    private void Awake()
    {
        instance = this;
    }
}
