/*
 * Touching the machine activates it only when a token is loaded.
 */
using UnityEngine;

public class MachineTouchable : MonoBehaviour, ITouchable
{
    public Machine machine;

    public void Click()
    {
        if(machine.GetMachineStatus())
        {
            machine.ActivateMachine();
        }
    }
}
