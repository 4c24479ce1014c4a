/*
 * Shows one bonus's upgrade state. SetLevel prints the price and lights the first lvl segments
 * (lvl 2 of 5 lights two), while LastLevelReached hides the price and lights them all.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusSlot : MonoBehaviour
{
    [SerializeField] private Text priceText;
    [SerializeField] private Sprite segmentActive;
    [SerializeField] private Sprite segmentNotActive;

    public Image[] segments;

    public void SetLevel(int lvl, int price)
    {
        priceText.text = price.ToString();
        for (int i = 0; i < segments.Length; i++)
        {
            segments[i].sprite = (i < lvl) ? segmentActive : segmentNotActive;
        }
    }

    public void LastLevelReached()
    {
        priceText.gameObject.SetActive(false);
        for (int i = 0; i < segments.Length; i++)
        {
            segments[i].sprite = segmentActive;
        }
    }
}
