/*
 * Runs the prize machine. A token is inserted, activation rolls a tier from that token's chances,
 * the balls are shaken for two seconds, and a capsule of that tier drops into the delivery zone.
 * Capsules queue in a list that GetItemFromDeleiveryZone empties oldest first, and
 * isCanInsertToken refuses a token while the queue is full or a token is already loaded.
 * MakeMachineReadyToPlay is the shared reset after a play, and Grabber also calls GenerateToy
 * directly with a delivered capsule's quality.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Machine : MonoBehaviour
{
    [SerializeField] protected ItemTypeParametres itemParametres;
    [SerializeField] protected bool isTokenLoaded;
    [SerializeField] private GameObject redButtonParticle, greenButtonParticle, joystickRareParticle, joystickLegendParticle;
    [SerializeField] private Rigidbody[] activeBalls;
    /// <summary>
    /// Countdown in seconds to the next shake impulse while isShakingBalls is set.
    /// </summary>
    [SerializeField] private float impulseShakeCounter;
    [SerializeField] private float shakeImpulse = 0.1f;
    [SerializeField] private float shakePower = 2.0f;
    [SerializeField] protected bool isShakingBalls;
    [SerializeField] private Animator joystick;
    [SerializeField] private Transform deleiveryZoneSpawnPoint;
    [SerializeField] private int delieveryZoneCapacity = 3;

    [SerializeField] GameObject commonCapsule;
    [SerializeField] GameObject uncommonCapsule;
    [SerializeField] GameObject rareCapsule;
    [SerializeField] GameObject legendCapsule;

    /// <summary>
    /// Index into each tier's chances and holdChances; token 0 lights no joystick particle, while 1
    /// and 2 light the rare and legendary ones.
    /// </summary>
    public int LoadedTokenType = 0;


    [SerializeField] MachineText machineText;

    private List<Capsule> itemsInDelieveryZone = new List<Capsule>();
    private void Start()
    {
        MakeMachineReadyToPlay();
    }

    public bool isCanInsertToken()
    {
        if(itemsInDelieveryZone.Count < delieveryZoneCapacity && !isTokenLoaded)
        {
            return true;
        }
        return false;
    }

    public bool GetMachineStatus()
    {
        return isTokenLoaded;
    }

    public virtual void InsertToken(int type)
    {
        // A second token while one is loaded is ignored, and the first token's type is kept.
        if (!isTokenLoaded)
        {
            redButtonParticle.SetActive(false);
            greenButtonParticle.SetActive(true);

            switch (type)
            {
                case 0:
                    break;
                case 1:
                    joystickRareParticle.SetActive(true);
                    break;
                case 2:
                    joystickLegendParticle.SetActive(true);
                    break;
            }

            isTokenLoaded = true;
            LoadedTokenType = type;
            if(machineText != null)
            {
                machineText.Hide();
            }
        }
    }

    public virtual void ActivateMachine()
    {
        if (isTokenLoaded && !isShakingBalls)
        {
            Managers.AudioManager.PlaySound("machineActivate");
            float[] chance = new float[itemParametres.typeParametres.Length];
            for (int i = 0; i < chance.Length; i++)
            {
                // Builds the column for the loaded token, one percent per tier, in the same order
                // as the toyType cases in GenerateToy.
                chance[i] = itemParametres.typeParametres[i].chances[LoadedTokenType];
            }

            // Set before the coroutine starts, so touches during the shake are ignored.
            isShakingBalls = true;
            joystick.SetTrigger("press");

            int toyType = WinSomeItem(chance);
            StartCoroutine(ShakeBalls(toyType));
        }
    }

    private void FixedUpdate()
    {
        if(isShakingBalls)
        {
            if(impulseShakeCounter <= 0)
            {
                for (int i = 0; i < activeBalls.Length; i++)
                {
                    // Random sideways direction with a fixed upward part, scaled by the step; with
                    // a 0.02 s step and shakePower 2, the upward impulse is 0.04.
                    Vector3 shakeDir = new Vector3(Random.Range(-1.0f, 1.0f), 1.0f, Random.Range(-1.0f, 1.0f)) * Time.deltaTime * shakePower;
                    activeBalls[i].AddForce(shakeDir, ForceMode.Impulse);
                }
                // With shakeImpulse 0.1 and a 0.02 s step, an impulse comes about every fifth or
                // sixth step.
                impulseShakeCounter = shakeImpulse;
            }
            else
            {
                impulseShakeCounter -= Time.deltaTime;
            }
        }
    }

    protected int WinSomeItem(float[] chances)
    {
        // Integer overload, so r is in 0..99.
        int r = Random.Range(0, 100);
        return CalcChances(r, 0f, chances, 0);
    }

    /// <summary>
    /// Walks running totals of percents, so each index gets exactly its percent of r 0..99. With
    /// {50, 50}, r 0..49 gives 0 and 50..99 gives 1. Returns -1000 when r is at or above the full sum.
    /// </summary>
    private int CalcChances(int r, float lastPercent, float[] chances, int iteration)
    {
        if(iteration >= chances.Length)
        {
            return -1000;
        }

        lastPercent += chances[iteration];

        if (r < lastPercent)
        {
            return iteration;
        }

        iteration += 1;
        return CalcChances(r, lastPercent, chances, iteration);
    }

    public virtual void MakeMachineReadyToPlay()
    {
        if (machineText != null)
        {
            machineText.Show();
        }
        isTokenLoaded = false;
        redButtonParticle.SetActive(true);
        greenButtonParticle.SetActive(false);

        joystickRareParticle.SetActive(false);
        joystickLegendParticle.SetActive(false);

        if (PlayerPrefs.GetInt("TutorialCompleted", 0) < 1)
        {
            Tutorial.instance.ShowTutorial(0);
        }
    }

    IEnumerator ShakeBalls(int toyType)
    {
        yield return new WaitForSeconds(2);
        isShakingBalls = false;
        // The reset clears the token before the capsule is generated and its drop sound plays.
        MakeMachineReadyToPlay();
        GenerateToy(toyType);
    }

    public virtual void GenerateToy(int toyType)
    {
        int typeId = -1;
        GameObject resultCapsule = null;

        // toyType follows the ItemList.Type order 0..3; any other value matches no case.
        switch (toyType)
        {
            case 0:
                // Picks a random item of the tier, so that tier list must not be empty; the
                // capsule is shifted up to 0.1 sideways so drops do not land on the exact same
                // spot.
                typeId = ItemList.instance.commonItems[Random.Range(0, ItemList.instance.commonItems.Count)].id;
                resultCapsule = Instantiate(commonCapsule, deleiveryZoneSpawnPoint.position + Vector3.right * Random.Range(-0.1f, 0.1f), Quaternion.identity);
                break;
            case 1:
                typeId = ItemList.instance.uncommonItems[Random.Range(0, ItemList.instance.uncommonItems.Count)].id;
                resultCapsule = Instantiate(uncommonCapsule, deleiveryZoneSpawnPoint.position + Vector3.right * Random.Range(-0.1f, 0.1f), Quaternion.identity);
                break;
            case 2:
                typeId = ItemList.instance.rareItems[Random.Range(0, ItemList.instance.rareItems.Count)].id;
                resultCapsule = Instantiate(rareCapsule, deleiveryZoneSpawnPoint.position + Vector3.right * Random.Range(-0.1f, 0.1f), Quaternion.identity);
                break;
            case 3:
                typeId = ItemList.instance.legendaryItems[Random.Range(0, ItemList.instance.legendaryItems.Count)].id;
                resultCapsule = Instantiate(legendCapsule, deleiveryZoneSpawnPoint.position + Vector3.right * Random.Range(-0.1f, 0.1f), Quaternion.identity);
                break;
        }

        resultCapsule.GetComponent<Capsule>().Initialize(typeId);
        Managers.AudioManager.PlaySound("capsuleDrop");

        // Queued for GetItemFromDeleiveryZone; isCanInsertToken compares this queue's length with
        // delieveryZoneCapacity.
        itemsInDelieveryZone.Add(resultCapsule.GetComponent<Capsule>());
    }

    public void GetItemFromDeleiveryZone()
    {
        if(itemsInDelieveryZone.Count > 0)
        {
            // The oldest capsule is previewed and then removed from the queue; the capsule object
            // itself is not destroyed here.
            itemsInDelieveryZone[0].PreviewCapsule();
            PlayerController.instance.ActivateOpeningMode();
            itemsInDelieveryZone.RemoveAt(0);
        }
    }
}
