/*
 * Forwards a touch on this object to the hook machine's Hook.
 */
using UnityEngine;

public class HookMachineTouchable : MonoBehaviour, ITouchable
{
    [SerializeField] private ToyHookMachine hookMachine;
    public void Click()
    {
        hookMachine.Hook();
    }
}
