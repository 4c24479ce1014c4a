/*
 * Publishes this object's transform statically; the last one to wake wins.
 */
using UnityEngine;

public class ItemPresentationPoint : MonoBehaviour
{
    public static Transform instance;

    private void Awake()
    {
        instance = transform;
    }
}
