/*
 * Shows one tutorial panel at a time over a paused game. ShowTutorial freezes time and activates
 * only the panel whose index matches the id. For step 1 it also places an arrow at the screen
 * position of the slot stored through RememberItem. CloseTutorial hides every panel and restores
 * normal time.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

    public static Tutorial instance;
    public bool isTutorialCompleted;
    [SerializeField] private GameObject[] tutors;

    private int rememberedItem;

    [SerializeField] private Transform arrowForRememberedItem;
    [SerializeField] private FoodMachine machine;

	private void Awake()
    {
        instance = this;
    }

    public void ShowTutorial(int id)
    {
        if (!isTutorialCompleted)
        {
            Time.timeScale = 0;

            for (int i = 0; i < tutors.Length; i++)
            {
                if (i != id)
                {
                    tutors[i].SetActive(false);
                }
                else
                    tutors[i].SetActive(true);
            }

            // For any other id, or when no machine is assigned, the arrow keeps its previous
            // position.
            if (id == 1 && machine != null)
            {
                arrowForRememberedItem.position = Camera.main.WorldToScreenPoint(machine.GetSlotPosition(rememberedItem));
            }
        }
    }

    public void RememberItem(int id)
    {
        rememberedItem = id;
    }

    public void CloseTutorial()
    {
        for (int i = 0; i < tutors.Length; i++)
        {
            tutors[i].SetActive(false);
        }

        Time.timeScale = 1;
    }
}
