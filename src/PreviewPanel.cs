/*
 * Shows one collected item's name, count and sell price, and links its stand model to the rotation
 * control. SellItem sells one through ItemList, then either refreshes the panel or closes it once
 * none remain. Closing resets the model's rotation before returning to the collection.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewPanel : MonoBehaviour 
{
    [SerializeField] private Collection collection;
    private ModelRotating modelToRotate;

    private int previewedId;
    [SerializeField] private Text countText;
    [SerializeField] private Text monsterName;
    [SerializeField] private Text costText;
    [SerializeField] private CollectionPreviewRotating collectionPreviewRotating;

    public void Initialize(int newId)
    {
        previewedId = newId;
        monsterName.text = ItemList.instance.items[newId].name;
        countText.text = "x" + ItemList.instance.items[newId].count;
        costText.text = "Sell:" + ItemTypeParametres.instance.GetCost((int)ItemList.instance.items[newId].myType) + " G";

        // Stands are found by a one-based name, so id 0 maps to "stand (1)". That object must
        // exist and carry ModelRotating.
        modelToRotate = GameObject.Find("stand (" + (newId+1)+ ")").GetComponent<ModelRotating>();
        collectionPreviewRotating.modelToRotate = modelToRotate;
    }

    public void SellItem()
    {
        ItemList.instance.SellItem(previewedId);
        // Re-running Initialize refreshes the count text after the sale.
        if (ItemList.instance.items[previewedId].count > 0)
        {
            Initialize(previewedId);
        }
        else
        {
            ClosePreviewPanel();
        }
    }
  
    public void ClosePreviewPanel()
    {
        modelToRotate.ResetRotation();
        collection.ReturnToCollection();
    }
}
