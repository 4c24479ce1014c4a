/*
 * Component whose Awake is empty, so it does nothing at runtime.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour
{
    void Awake()
    {
    }
}
