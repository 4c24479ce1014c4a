/*
 * Reloads mission progress from PlayerPrefs each time the object is enabled and pushes it, by
 * index, into the matching MissionSlot. PlayMission stores the chosen id under selectedMission and
 * loads scene 1.
 */
using UnityEngine;
using Managers;

public class MenuMissionController : MonoBehaviour
{
    [SerializeField] private MissionInfo[] missionInfos;
    [SerializeField] private MissionSlot[] slots;

    void OnEnable()
    {
        LoadPrefs();
        UpdateUI();
    }

    private void LoadPrefs()
    {
        for (int i = 0; i < missionInfos.Length; i++)
        {
            missionInfos[i].stars = PlayerPrefs.GetInt("missionStars" + i, 0);

            if (i != 0)
                missionInfos[i].isOpen = PlayerPrefs.GetInt("mission" + (i - 1), 0) == 1;
            else
                missionInfos[i].isOpen = true;
        }
    }

    private void UpdateUI()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            // Slots index into missionInfos, so it needs at least as many entries as slots.
            slots[i].InitializeStars(missionInfos[i].isOpen, missionInfos[i].stars);
        }
    }

    public void PlayMission(int id)
    {
        PlayerPrefs.SetInt("selectedMission", id);
        LoadingManager.Instance.LoadSceneAsync(1);
    }

    [System.Serializable]
    public struct MissionInfo
    {
        public int stars;
        public bool isOpen;
    }
}
