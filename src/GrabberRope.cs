/*
 * Redraws a two-point line from this object to the anchor on every physics step, so the rope
 * follows the grabber.
 */
using UnityEngine;

public class GrabberRope : MonoBehaviour
{
    [SerializeField] private LineRenderer ropeLineRenderer;
    [SerializeField] private Transform ropeAnchorTransform;

    private void FixedUpdate()
    {
        ropeLineRenderer.SetPosition(0, transform.position);
        ropeLineRenderer.SetPosition(1, ropeAnchorTransform.position);
    }
}
