/*
 * Binds one collection UI slot to an item. Initialize sets its name, quality and id, RefreshSlot
 * shows the count and image, and a press asks the collection to preview the item.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemSlot : MonoBehaviour
{
    [SerializeField] private Collection collection;
    [SerializeField] private Text monsterName;
    [SerializeField] private Text countText;
    [SerializeField] private Text qualityText;
    private int count;

    [SerializeField] private RawImage rawImage;
    [SerializeField] private Button slotButton;
    /// <summary>
    /// Stays -1 until Initialize runs, and PreviewItem passes it unchanged.
    /// </summary>
    private int id = -1;

    public void Initialize(string new_name, string quality, int newId)
    {
        monsterName.text = new_name;
        qualityText.text = quality;
        id = newId;
    }

    public void RefreshSlot(int new_count, Texture texture)
    {
        countText.text = "x" + new_count;
        rawImage.texture = texture;
        count = new_count;
        // A zero count shows the image at half alpha and disables the button. For example, a count
        // of 3 shows "x3" fully opaque and can be pressed.
        if (count > 0)
        {
            rawImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            slotButton.interactable = true;
        }
        else
        {
            rawImage.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
            slotButton.interactable = false;
        }
    }

    public void PreviewItem()
    {
        collection.PreviewItem(id);
    }
}
