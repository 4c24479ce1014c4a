/*
 * Vending machine state. Awake gives all three renderer materials the saved skin, numbers items by
 * array index, and groups them into one list per price below maxPrice. It then sets up each slot
 * with its index and the price of the item at that index. Loaded tokens are counted and shown in a
 * text, and TokenFly adds them after a one-second delay. The machine can break at random and is
 * repaired by kicks, and purchases are passed to the MissionController.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Managers;
using UnityEngine;
using UnityEngine.UI;

public class FoodMachine : MonoBehaviour
{
    [System.Serializable]
    public struct MachineItem
    {
        public int id;
        public int price;
        public GameObject model;
    }
    public MachineItem[] items;
    public MachineSlot[] machineSlots;

    [SerializeField] private MissionController missionController;
    public int tokensLoaded;
    [SerializeField] private Text tokensLoadedText;
    private bool isBroken;
    private const int breakChance = 10;
    private const int repairChance = 80;
    [SerializeField] private GameObject repairButton;
    [SerializeField] private Animator legAnimator;
    [SerializeField] private ParticleSystem brokenParticle;
    [SerializeField] private MeshRenderer machineRenderer;

    public Material[] skinsMaterials;

    public List<List<MachineItem>> itemsByPrice = new List<List<MachineItem>>();
    public int maxPrice = 5;

    private void Awake()
    {
        // The saved index has to fall within skinsMaterials.
        int selectedSkin = PlayerPrefs.GetInt("selectedItem", 0);
        Material[] materials = new Material[3];
        materials[0] = skinsMaterials[selectedSkin];
        materials[1] = skinsMaterials[selectedSkin];
        materials[2] = skinsMaterials[selectedSkin];
        // Renderer.materials hands back a copy, so the array is built and assigned whole.
        machineRenderer.materials = materials;
        for (int i = 0; i < items.Length; i++)
        {
            // Ids are overwritten with the array index, so inspector values for id do not survive.
            items[i].id = i;
        }
        for (int i = 0; i < maxPrice; i++)     // делаем отдельные списки для каждого уровня цены и потом отдаем списки в слоты, чтобы они знали что может выдать
        {
            IEnumerable<MachineItem> results = (from member in items
                                                where member.price == i
                                                select member);
            // With maxPrice 5 there are lists for prices 0 to 4; an item priced 5 or more lands in
            // none.
            itemsByPrice.Add(results.ToList());
        }
        for (int i = 0; i < machineSlots.Length; i++)
        {
            // Slot i takes items[i].price, so items needs at least as many entries as
            // machineSlots.
            machineSlots[i].Initialize(i,items[i].price,this);
        }
    }

    public IEnumerator TokenFly(int amount)
    {
        yield return new WaitForSeconds(1);
        AddToken(amount);
        AudioManager.PlaySound("tokenInserted", 1);
        // tokensLoaded equals 1 only when this was the first token loaded. So tutorial step 1
        // shows once, in mission 0, before the tutorial is marked complete.
        if (PlayerPrefs.GetInt("TutorialCompleted", 0) == 0 && tokensLoaded == 1 && missionController.curMission == 0)
        {
            Tutorial.instance.ShowTutorial(1);
        }
    }

    public void AddToken(int amount)
    {
        tokensLoaded += amount;
        UpdateText();
    }

    /// <summary>
    /// Only compares; SpentTokens does the deduction.
    /// </summary>
    public bool CheckTokenSum(int sum)
    {
        if (tokensLoaded >= sum)
        {
            return true;
        }
        return false;
    }

    public bool IsBroken()
    {
        return isBroken;
    }

    public void TryBreak()
    {
        // Range gives 0 to 99, so < 10 breaks the machine on 10 rolls in 100.
        int chance = Random.Range(0, 100);
        if(chance < breakChance)
        {
            Break();
        }
    }

    public void Break()
    {
        repairButton.SetActive(true);
        isBroken = true;
        brokenParticle.Play();
    }

    public void Repair()
    {
        if (PlayerPrefs.GetInt("TutorialCompleted", 0) == 0 && missionController.curMission == 0)
        {
            // WaitForSeconds in RepairAfterPause counts scaled time, so with timeScale at 0 the
            // repair would never finish.
            Time.timeScale = 1;
        }
        legAnimator.SetTrigger("kick");
        StartCoroutine(RepairAfterPause());
    }

    private IEnumerator RepairAfterPause()
    {
        // When the button is hidden after a successful repair, its cooldown coroutine stops;
        // ButtonCooldown.OnEnable resets it the next time Break shows it.
        repairButton.GetComponent<ButtonCooldown>().Clicked();
        yield return new WaitForSeconds(0.5f);
        AudioManager.PlaySound("kickRepair", 1);
        if (PlayerPrefs.GetInt("TutorialCompleted", 0) == 0 && missionController.curMission == 0)
        {
            // In the tutorial's first mission the repair always succeeds and the tutorial closes.
            Tutorial.instance.isTutorialCompleted = true;
            Tutorial.instance.CloseTutorial();
            isBroken = false;
            brokenParticle.Stop();
            repairButton.SetActive(false);
        }
        else
        {
            // Otherwise 80 rolls in 100 succeed; on a failure the button stays up for another try.
            int chance = Random.Range(0, 100);
            if (chance < repairChance)
            {
                isBroken = false;
                brokenParticle.Stop();
                repairButton.SetActive(false);
            }
        }
    }

    public void SpentTokens(int amount)
    {
        // No lower bound is applied here.
        tokensLoaded -= amount;
        UpdateText();
    }

    private void UpdateText()
    {
        tokensLoadedText.text = tokensLoaded.ToString();
    }

    public void BuyItem(int id)
    {
        missionController.ItemBuyed(id);
    }

    public Vector3 GetSlotPosition(int id)
    {
        return machineSlots[id].transform.position;
    }
}
