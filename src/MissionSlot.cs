/*
 * Shows one mission's state: a locked slot disables its button and shows the lock, and star i is
 * lit when i is below the star count. For example, stars = 2 lights stars 0 and 1 and greys the
 * rest.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionSlot : MonoBehaviour
{
    [SerializeField] private GameObject[] starsOn;
    [SerializeField] private GameObject[] starsOff;

    [SerializeField] private GameObject levelLock;
    [SerializeField] private Button levelButton;

    public void InitializeStars(bool isOpen, int stars)
    {
        levelButton.interactable = isOpen;
        levelLock.SetActive(!isOpen);
        for (int i = 0; i < starsOn.Length; i++)
        {
            starsOn[i].SetActive(i < stars);
            starsOff[i].SetActive(i >= stars);
        }
    }
}
