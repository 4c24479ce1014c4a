/*
 * Rotates its object in two ways: continuously in Update while isTurning is set, by TurnVector
 * times turnSpeed per second, or by one step per Turn call around the local z axis. ResetRotation
 * restores the rotation captured in Awake.
 */
using UnityEngine;

public class ModelRotating : MonoBehaviour {
    [SerializeField] private Vector3 TurnVector;
    [SerializeField] private float turnSpeed = 5;
    [SerializeField] private bool isTurning = false;
    private Quaternion startQuat;

    private void Awake()
    {
        startQuat = transform.rotation;
    }

    public void ResetRotation()
    {
        transform.rotation = startQuat;
    }

    public void StartTurning()
    {
        isTurning = true;
    }

    public void StopTurning()
    {
        isTurning = false;
    }

    private void Update ()
    {
        if (isTurning)
        {
            transform.Rotate(TurnVector * turnSpeed * Time.deltaTime);
        }
        
    }

    public void Turn(int dir,float speed)
    {
        // Scaled by Time.deltaTime, so one call turns only one frame's share of speed, and the
        // sign of dir sets the direction.
        transform.Rotate(new Vector3(0, 0, dir * speed * Time.deltaTime));
    }
}
