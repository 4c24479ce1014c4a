/*
 * One purchasable slot of a food machine: Initialize binds its id, price and machine, and BuyItem
 * tries to buy through that machine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MachineSlot : MonoBehaviour
{
    public int id;
    public int price;

    FoodMachine machine;
    [SerializeField] private Text priceText;

    private static bool isTutorialCompleted;

    public void Initialize(int newId, int newPrice, FoodMachine newMachine)
    {
        id = newId;
        price = newPrice;
        machine = newMachine;

        priceText.text = price.ToString();
    }

    public void BuyItem()
    {
        // On the first mission, before the tutorial is finished, a purchase calls ShowTutorial(2)
        // and forces the machine to break.
        if (PlayerPrefs.GetInt("TutorialCompleted", 0) == 0 && MissionController.instance.curMission == 0 && !Tutorial.instance.isTutorialCompleted)
        {
            Tutorial.instance.ShowTutorial(2);
            machine.Break();
        }

        // The break check comes before payment, so a broken machine takes no tokens.
        machine.TryBreak();

        if (!machine.IsBroken())
        {
            // The one-token bonus skips the balance check, charges 1 token whatever the price, and
            // is then used up.
            if(!BonusAbilities.instance.isOneTokenBonus)
            {
                if (machine.CheckTokenSum(price))
                {
                    machine.BuyItem(id);
                    machine.SpentTokens(price);
                }
                else
                {
                    // With too few tokens, the price flashes red for half a second instead of
                    // buying.
                    StartCoroutine(SignalPrice());
                }
            }
            else
            {
                machine.BuyItem(id);
                machine.SpentTokens(1);
                BonusAbilities.instance.OneTokenBonusUsed();
            }
        }
    }

    public IEnumerator SignalPrice()
    {
        priceText.color = Color.red;
        yield return new WaitForSeconds(0.5f);
        priceText.color = Color.black;
    }
}
