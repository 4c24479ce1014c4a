/*
 * Touch target that passes every click to its Machine's GetItemFromDeleiveryZone.
 */
using UnityEngine;

public class DelieveryZoneTouchable : MonoBehaviour, ITouchable
{
    [SerializeField] private Machine machine;

    public void Click()
    {
        machine.GetItemFromDeleiveryZone();
    }
}
