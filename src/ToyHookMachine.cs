/*
 * Runs a claw-style toy machine. Inserting a token waits one second, then activates hook mode,
 * switches the camera and UI to hook mode, and may show tutorial step 1. While hook mode is on,
 * Update counts down a turn timer shown in whole seconds and calls the grabber's failure routine
 * once the timer runs out. Update also moves the hook base in the XZ plane from the joystick axes,
 * within fixed bounds. Hook either opens the claws when something is captured or starts a catch
 * attempt, which stops the timer. MakeMachineReadyToPlay restores the start positions, the timer
 * and the mode.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public class ToyHookMachine : Machine
{
    protected bool isHookMode;

    [SerializeField] private Grabber grabber;

    /// <summary>
    /// Filled in Awake so ReturnHookToStartPosition can put the grabber and hook base back where
    /// the scene placed them.
    /// </summary>
    private Vector3 grabberStartPosition;
    [SerializeField] private Transform hookBase;
    private Vector3 hookBaseStartPosition;
    [SerializeField] private Vector3 moveDirection, movementVector;
    /// <summary>
    /// The hook base is kept to x in [-2.85, -1.85] and z in [2.5, 3.37]. The check uses the
    /// position before the step, so one frame's movement can pass a limit slightly.
    /// </summary>
    private const float minX = -2.85f;
    private const float maxX = -1.85f;
    private const float minZ = 2.5f;
    private const float maxZ = 3.37f;

    private float timer;
    [SerializeField] private Text timeText;
    private bool isTimerWork;

    [SerializeField] private float joystickDeadZone = 0.1f;
    [SerializeField] private float timeForTurn = 15.0f;

    private void Awake()
    {
        grabberStartPosition = grabber.transform.position;
        hookBaseStartPosition = hookBase.position;
    }

    private void ReturnHookToStartPosition()
    {
        grabber.transform.position = grabberStartPosition;
        hookBase.position = hookBaseStartPosition;
    }

    public override void ActivateMachine()
    {
        // Without a loaded token the call does nothing, so hook mode and the timer stay off.
        if (isTokenLoaded)
        {
            Managers.AudioManager.PlaySound("machineActivate", 1.0f);
            isHookMode = true;
            isTimerWork = true;
            timer = timeForTurn;
        }
    }

    public override void MakeMachineReadyToPlay()
    {
        base.MakeMachineReadyToPlay();
        ReturnHookToStartPosition();
        timer = timeForTurn;
        // The "00" format rounds to whole seconds, e.g. a timer of 14.6 shows as "15".
        timeText.text = timer.ToString("00");
        isHookMode = false;
    }

    private void Update()
    {
        if (isHookMode && isTimerWork)
        {
            timer -= Time.deltaTime;
            timeText.text = timer.ToString("00");
            if (timer < 0)
            {
                grabber.CaptureFailded();
            }
        }

        movementVector = Vector3.zero;
        if (isHookMode && grabber.canMove)
        {
            // The vertical axis is stored in x and drives world z, while the horizontal axis is
            // stored in y and drives world x.
            moveDirection = new Vector3(CrossPlatformInputManager.GetAxis("Vertical"), CrossPlatformInputManager.GetAxis("Horizontal"));

            // Each side moves only when the axis is past the dead zone and the limit on that side
            // is not yet reached. With a dead zone of 0.1, an input of -0.05 gives no motion, and
            // -0.5 at z 3.0 moves z by -0.5 units per second.
            if (moveDirection.x < -joystickDeadZone && hookBase.position.z > minZ)
            {
                movementVector += Vector3.forward * moveDirection.x;
            }
            if (moveDirection.x > joystickDeadZone && hookBase.position.z < maxZ)
            {
                movementVector += Vector3.forward * moveDirection.x;
            }

            if (moveDirection.y < -joystickDeadZone && hookBase.position.x > minX)
            {
                movementVector += Vector3.right * moveDirection.y;
            }
            if (moveDirection.y > joystickDeadZone && hookBase.position.x < maxX)
            {
                movementVector += Vector3.right * moveDirection.y;
            }

            // Translating in world space keeps the hook base's own rotation from changing the
            // direction of travel.
            hookBase.Translate(movementVector * Time.deltaTime, Space.World);
        }
    }

    public void Hook()
    {
        if (isHookMode)
        {
            if(grabber.canBeUsed)
            {
                if (grabber.isCapsuleCaptured)
                {
                    grabber.RelaxClaws();
                }
                else
                {
                    grabber.TryCatch();
                    // The timer stops only when a catch is attempted, not when the claws are
                    // released.
                    isTimerWork = false;
                }
            }
        }
    }

    public override void GenerateToy(int toyType)
    {
        base.GenerateToy(toyType);
        // After the base class generates the toy, the item is taken from the delivery zone.
        GetItemFromDeleiveryZone();
    }

    public override void InsertToken(int type)
    {
        base.InsertToken(type);
        StartCoroutine(InsertingCoin());
    }

    private IEnumerator InsertingCoin()
    {
        yield return new WaitForSeconds(1.0f);
        ActivateMachine();
        PlayerController.instance.ChangeCamViewToHookMode();
        UI_Controller.instance.SetGameState(UI_Controller.GameState.HookMode);
        // The tutorial step is shown only while the "TutorialCompleted" pref is below 1, and that
        // pref defaults to 0.
        if (PlayerPrefs.GetInt("TutorialCompleted", 0) < 1)
        {
            Tutorial.instance.ShowTutorial(1);
        }
    }
}
