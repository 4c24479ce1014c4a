/*
 * Asks the collection to show the page holding this button's item id.
 */
using UnityEngine;
using UnityEngine.UI;

public class PreviewToCollectionButton : MonoBehaviour {

    [SerializeField] private Collection collection;
    public int id;


    public void OpenAtCollection()
    {
        collection.ShowPageWhereIndex(id);
    }
}
