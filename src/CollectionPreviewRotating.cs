/*
 * Between PointerDown and PointerUp, turns modelToRotate every frame by how far the pointer moved
 * since the previous frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CollectionPreviewRotating : MonoBehaviour
{
    public ModelRotating modelToRotate;

    private bool isRotating;

    private Vector3 lastPosition;

    public void PointerDown()
    {
        isRotating = true;
        lastPosition = Input.mousePosition;
    }

    public void PointerUp()
    {
        isRotating = false;
    }

    private void Update()
    {
        if (isRotating)
        {
            Vector3 newPos = Input.mousePosition;
            // Moving right gives -1 and anything else gives 1. Speed counts the full distance, so
            // a move from (100, 50) to (103, 54) gives dir -1 and speed 25.
            int dir = (newPos.x > lastPosition.x) ? -1 : 1;
            float speed = (lastPosition - Input.mousePosition).magnitude * 5;
            modelToRotate.Turn(dir, speed);
            lastPosition = Input.mousePosition;
        }
    }
}
