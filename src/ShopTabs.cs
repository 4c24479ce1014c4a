/*
 * Switches shop tabs. The chosen tab gets the active sprite and a visible panel, while every other
 * tab gets the inactive sprite and a hidden panel. Tab 0 opens on Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopTabs : MonoBehaviour {

    [SerializeField] private Image[] buttons;
    [SerializeField] private GameObject[] panels;

    [SerializeField] private Sprite activeTabSprite;
    [SerializeField] private Sprite notActiveTabSprite;

    void Awake()
    {
        OpenTab(0);
    }

    public void OpenTab(int id)
    {
        // The loop runs over panels, so buttons needs at least as many entries.
        for (int i = 0; i < panels.Length; i++)
        {
            if (i == id)
                buttons[i].sprite = activeTabSprite;
            else
                buttons[i].sprite = notActiveTabSprite;

            panels[i].SetActive(i == id);
        }

    }
}
