/*
 * Singleton that drives three bonus buttons. On Awake it reads each bonus's saved level from
 * PlayerPrefs and uses it to pick that button's cooldown from LevelsCooldowns. Using a bonus
 * starts its button cooldown and either raises a flag or slows time. The flags stay raised until
 * other code calls OneTokenBonusUsed or MoreMoneyBonusUsed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BonusAbilities : MonoBehaviour
{
    public static BonusAbilities instance;

    [SerializeField] private ButtonCooldown moremoneyButton;
    private int moremoneyCurLevel;
    public bool isMoreMoneyBonus;
    [SerializeField] private ButtonCooldown oneTokenButton;
    private int oneTokenCurLevel;
    [SerializeField] private ButtonCooldown slowmoButton;
    private int slowmoCurLevel;

    [SerializeField] private float[] LevelsCooldowns;
    public bool isOneTokenBonus;

    /// <summary>
    /// Food multiplies its fall speed by this each frame: 1 is normal, and 0.5 while slow motion
    /// lasts.
    /// </summary>
    public float timeMultiplier = 1;

    private void Awake()
    {
        instance = this;
        LoadPrefs();
    }

    private void LoadPrefs()
    {
        moremoneyCurLevel = PlayerPrefs.GetInt("bonusLvl0", 0);
        // The saved level is used directly as an index, so it has to be below
        // LevelsCooldowns.Length.
        moremoneyButton.cooldown = LevelsCooldowns[moremoneyCurLevel];
        oneTokenCurLevel = PlayerPrefs.GetInt("bonusLvl1", 0);
        oneTokenButton.cooldown = LevelsCooldowns[oneTokenCurLevel];
        slowmoCurLevel = PlayerPrefs.GetInt("bonusLvl2", 0);
        slowmoButton.cooldown = LevelsCooldowns[slowmoCurLevel];
    }

    public void UseMoreMoney()
    {
        moremoneyButton.Clicked();
        isMoreMoneyBonus = true;
    }

    public void UseSlowMo()
    {
        slowmoButton.Clicked();
        timeMultiplier = 0.5f;
        StartCoroutine(ResetTime());
    }

    private IEnumerator ResetTime()
    {
        yield return new WaitForSeconds(5);
        timeMultiplier = 1;
    }

    public void UseOneToken()
    {
        // A second use while the bonus is still pending is ignored, so the cooldown is not
        // restarted.
        if (!isOneTokenBonus)
        {
            oneTokenButton.Clicked();
            isOneTokenBonus = true;
        }
    }

    public void OneTokenBonusUsed()
    {
        isOneTokenBonus = false;
    }

    public void MoreMoneyBonusUsed()
    {
        isMoreMoneyBonus = false;
    }
}
