using UnityEngine;
using Managers;

/// <summary>
/// Handles a tap on a token of one type. If at least one token of that type remains and the machine
/// accepts a token, it plays the sound and the fly animation. It then spends one token and inserts
/// it into the machine as that type's number.
/// </summary>
public class TokenTouchable : MonoBehaviour, ITouchable 
{
    [SerializeField] private Token.Type myType;
    [SerializeField] private Token tokenInfo;
    [SerializeField] private Machine machine;
    [SerializeField] private Animator tokenAnimator;

    public void Click()
    {
        if(tokenInfo.GetTokenCount((int)myType) > 0 && machine.isCanInsertToken())
        {
            AudioManager.PlaySound("tokenInsert");
            tokenAnimator.SetTrigger("fly");
            tokenInfo.SpentToken((int)myType);
            machine.InsertToken((int)myType);

        }
    }
}
