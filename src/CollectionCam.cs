/*
 * Slides the camera along local x to 4000 + 10 × itemId (item 3 gives 4030), keeping y and z.
 */
using UnityEngine;

public class CollectionCam : MonoBehaviour
{
    public void ShowItem(int itemId)
    {
        transform.localPosition = new Vector3(4000 +10 * itemId,transform.localPosition.y,transform.localPosition.z); 
    }
}
