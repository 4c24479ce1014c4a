/*
 * Shows the ItemList contents as pages of four. UpdateUI fills each slot with name, quality text,
 * count and its render texture, and points the matching CollectionCam at that item. It hides slots
 * past the last item and dims an arrow to half alpha at either end. PreviewItem swaps the grid for
 * a single-item preview panel, and ReturnToCollection swaps back and refreshes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Collection : MonoBehaviour
{
    [SerializeField] private int currentViewedPage = 0;
    private int maxPages;
    private int maxItems;
    private int itemsPerPage = 4;

    [SerializeField] private CollectionCam[] CollectionCams;
    [SerializeField] private RenderTexture[] CamsTextures;
    [SerializeField] private ItemSlot[] slots;
    [SerializeField] private Image nextArrow;
    [SerializeField] private Image prevArrow;
    [SerializeField] private GameObject collectionPanel;
    [SerializeField] private GameObject previewPanel;
    [SerializeField] private Camera previewCam;

    private void Start()
    {
        maxItems = ItemList.instance.items.Length;
        // 10 items give ceil(10 / 4) = 3 pages.
        maxPages = Mathf.CeilToInt((float)maxItems / itemsPerPage);
        UpdateUI();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start, so on the first enable maxItems is still 0 and every slot is
        // hidden until Start refreshes.
        UpdateUI();
    }

    public void NextButton()
    {
        // Stops at the last page; the arrow dimming in UpdateUI uses the same bound.
        if (currentViewedPage != maxPages - 1)
        {
            currentViewedPage++;
            UpdateUI();
        }
    }

    public void PreviousButton()
    {
        if (currentViewedPage != 0)
        {
            currentViewedPage--;
            UpdateUI();
        }
    }

    private void UpdateUI()
    {
        for (int i = 0; i < slots.Length; i++)
        {
            // Page 2, slot 1 shows item 9. Slots, CollectionCams and CamsTextures share index i,
            // so the latter two need at least as many entries as slots.
            int itemId = currentViewedPage * itemsPerPage + i;
            if (itemId < maxItems)
            {
                slots[i].gameObject.SetActive(true);
                slots[i].Initialize(ItemList.instance.items[itemId].name, ItemList.instance.GetQualityText(itemId), itemId);
                slots[i].RefreshSlot(ItemList.instance.items[itemId].count, CamsTextures[i]);
                CollectionCams[i].ShowItem(itemId);
            }
            else
            {
                slots[i].gameObject.SetActive(false);
            }
        }

        if (currentViewedPage > 0)
        {
            prevArrow.color = new Color(prevArrow.color.r, prevArrow.color.g, prevArrow.color.b, 1);
        }
        else
        {
            prevArrow.color = new Color(prevArrow.color.r, prevArrow.color.g, prevArrow.color.b, 0.5f);
        }

        if (currentViewedPage < maxPages - 1)
        {
            nextArrow.color = new Color(nextArrow.color.r, nextArrow.color.g, nextArrow.color.b, 1);
        }
        else
        {
            nextArrow.color = new Color(nextArrow.color.r, nextArrow.color.g, nextArrow.color.b, 0.5f);
        }
    }

    public void PreviewItem(int id)
    {
        previewCam.GetComponent<CollectionCam>().ShowItem(id);
        collectionPanel.SetActive(false);
        previewPanel.GetComponent<PreviewPanel>().Initialize(id);
        previewPanel.SetActive(true);
    }

    public void ReturnToCollection()
    {
        collectionPanel.SetActive(true);
        previewPanel.SetActive(false);
        UpdateUI();
    }

    public void ShowPageWhereIndex(int id)
    {
        // Item 9 gives floor(9 / 4) = page 2.
        currentViewedPage = Mathf.FloorToInt((float)id / itemsPerPage);
        UpdateUI();
    }
}
