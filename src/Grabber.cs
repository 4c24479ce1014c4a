/*
 * Drives a claw-crane grabber through one catch attempt. TryCatch starts a kinematic descent,
 * FixedUpdate moves the claw down or up, and OnTriggerEnter reacts when it touches a ball or the
 * machine floor. A ball touched near its centre gets a percentage roll to be caught and, half a
 * second later, a second roll to be held; in every other case the claw just rises. Back at its
 * start height, the grabber either keeps the capsule or resets and hands control back through
 * CaptureFailded. RelaxClaws drops the held capsule, and only a drop inside the delivery zone
 * turns it into a toy and a new ball.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Grabber : MonoBehaviour
{
    [SerializeField] private float distanceToCatch;
    [SerializeField] private Machine machine;
    [SerializeField] private Rigidbody rb;
    [SerializeField] private float moveSpeed;
    [SerializeField] private float verticalSpeed = 1.0f;
    [SerializeField] private Animator animator;
    [SerializeField] private Transform ballParenTransform;
    [SerializeField] private ItemTypeParametres itemPrametres;
    [SerializeField] private BallGenerator ballGenerator;

    public bool canMove = true;
    public bool canBeUsed = true;
    public bool isInDelieveryZone;
    /// <summary>
    /// Set on the first ball contact of a descent so that later triggers in the same descent are
    /// ignored; only GrabberReset clears it.
    /// </summary>
    private bool isCollided;
    private bool isMovingDown;
    private bool isMovingUp;
    public bool isCapsuleCaptured;
    private Transform capturedCapsule;
    /// <summary>
    /// Rest height recorded in Awake; the ascent in FixedUpdate stops once the grabber is back at
    /// or above it, and it may overshoot by up to one step's movement.
    /// </summary>
    private float startHeight;

    private void Awake()
    {
        startHeight = transform.position.y;
    }

    public void TryCatch()
    {
        canMove = false;
        canBeUsed = false;
        // Made kinematic so physics forces do not push the claw while FixedUpdate translates it;
        // GrabberReset and GrabberReachedTop turn physics back on.
        rb.isKinematic = true;
        isMovingDown = true;
    }

    public void MoveUp()
    {
        isMovingDown = false;
        isMovingUp = true;
    }

    public void RelaxClaws()
    {
        animator.SetTrigger("ungrab");
        // Detached and given physics again, so the capsule falls from wherever the claw is.
        capturedCapsule.SetParent(null);
        capturedCapsule.GetComponent<Rigidbody>().isKinematic = false;

        if (isInDelieveryZone)
        {
            StartCoroutine(PauseBeforeOpen());
            // A delivered capsule finishes the tutorial and clears isFirstBall, so from then on
            // CalcChances and CalcChancesToHold roll against the tables instead of always
            // succeeding.
            PlayerPrefs.SetInt("TutorialCompleted", 1);
            Tutorial.instance.CloseTutorial();
            if(PlayerPrefs.GetInt("isFirstBall", 1) == 1)
            {
                PlayerPrefs.SetInt("isFirstBall", 0);
            }
            PlayerPrefs.Save();
        }
        else
        {
            StartCoroutine(ReturnToTokenSelect());
        }
    }

    IEnumerator PauseBeforeOpen()
    {
        yield return new WaitForSeconds(0.3f);
        PlayerController.instance.ChangeCamViewToTokenMode();
        // The quality is read from the capsule before the Destroy below, and the same value picks
        // both the toy tier and the spawned ball.
        machine.GenerateToy(capturedCapsule.GetComponent<Capsule>().GetQuality());
        ballGenerator.SpawnBall(capturedCapsule.GetComponent<Capsule>().GetQuality());
        machine.MakeMachineReadyToPlay();
        GrabberReset();

        Destroy(capturedCapsule.gameObject);
    }
    IEnumerator ReturnToTokenSelect()
    {
        yield return new WaitForSeconds(0.3f);
        GrabberReset();
        CaptureFailded();
    }

    public void CaptureFailded()
    {
        UI_Controller.instance.SetGameState(UI_Controller.GameState.Game);
        PlayerController.instance.ChangeCamViewToTokenMode();
        PlayerController.instance.CheckGameMode();
        machine.MakeMachineReadyToPlay();
    }

    private void FixedUpdate()
    {
        if (isMovingDown)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so the claw moves
            // verticalSpeed units per second.
            transform.Translate(Vector3.down * Time.deltaTime * verticalSpeed, Space.World);
        }

        if (isMovingUp)
        {
            transform.Translate(Vector3.up * Time.deltaTime * verticalSpeed, Space.World);

            if (transform.position.y >= startHeight)
            {
                if (isCapsuleCaptured)
                {
                    GrabberReachedTop();
                }
                else
                {
                    GrabberReset();
                    CaptureFailded();
                }
            }
        }
    }

    void GrabberReset()
    {
        animator.SetTrigger("idle");
        isCapsuleCaptured = false;
        isMovingDown = false;
        isMovingUp = false;
        canBeUsed = true;
        canMove = true;
        isCollided = false;
        rb.isKinematic = false;
    }

    /// <summary>
    /// Unlike GrabberReset, this keeps isCapsuleCaptured, capturedCapsule and isCollided, so the
    /// claw still carries the capsule and RelaxClaws can drop it later.
    /// </summary>
    void GrabberReachedTop()
    {
        isMovingDown = false;
        isMovingUp = false;
        canBeUsed = true;
        canMove = true;
        rb.isKinematic = false;

        if (PlayerPrefs.GetInt("TutorialCompleted", 0) < 1)
        {
            Tutorial.instance.ShowTutorial(3);
        }
    }

    public bool CalcChances(int itemQuality)
    {
        // isFirstBall defaults to 1, so catches always succeed until a capsule has been delivered.
        if (PlayerPrefs.GetInt("isFirstBall", 1) == 1)
        {
            return true;
        }

        // Percent for this capsule tier under the loaded token, looked up as [quality][token
        // type].
        float r = itemPrametres.typeParametres[itemQuality].chances[machine.LoadedTokenType];

        // Both arguments are ints, so Unity's integer overload returns 0..99; with r = 30, rolls
        // 0..29 succeed, which is exactly 30 percent.
        float rand = Random.Range(0, 100);
        if(rand < r)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    public bool CalcChancesToHold(int itemQuality)
    {
        if (PlayerPrefs.GetInt("isFirstBall", 1) == 1)
        {
            return true;
        }

        // Same roll as CalcChances but against holdChances; HoldPause uses it after the capsule is
        // already attached.
        float r = itemPrametres.typeParametres[itemQuality].holdChances[machine.LoadedTokenType];

        float rand = Random.Range(0, 100);
        if (rand < r)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("DelieveryZone"))
        {
            isInDelieveryZone = true;
            if (isCapsuleCaptured)
            {
                if (PlayerPrefs.GetInt("TutorialCompleted", 0) < 1)
                {
                    Tutorial.instance.ShowTutorial(4);
                }
            }
        }

        if(!isCollided && isMovingDown)
        {
            if(other.CompareTag("Ball"))
            {
                Debug.Log("Коснулся шара");
                isCollided = true;
                isMovingDown = false;
                animator.SetTrigger("grab");

                // Only the horizontal offset counts, because the ball's y is copied into the claw
                // position. Claw (0.1, 5, 0) and ball (0, 1, 0) give a distance of 0.1, which is
                // caught if distanceToCatch is larger.
                Vector3 testPos = transform.position;
                testPos.y = other.transform.position.y;

                if (Vector3.Distance(testPos, other.transform.position) < distanceToCatch)
                {
                    Debug.Log("Близко к центру шара");
                    StartCoroutine(CatchPause(other.transform));
                }
                else
                {
                    Debug.Log("Далеко от центра шара");
                    StartCoroutine(FailPause());
                }
            }

            // Hitting the machine floor without a ball turns straight into an ascent.
            if(other.CompareTag("Machine"))
            {
                Debug.Log("Коснулся днища");
                animator.SetTrigger("grab");
                MoveUp();
            }
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("DelieveryZone"))
        {
            isInDelieveryZone = false;
        }
    }
    IEnumerator CatchPause(Transform other)
    {
        yield return new WaitForSeconds(0.5f);
        // A failed roll leaves the ball where it is; the claw rises empty either way.
        if(CalcChances(other.GetComponent<Capsule>().GetQuality()))
        {
            other.GetComponent<Rigidbody>().isKinematic = true;
            // The capsule is parented to the holding point with a zero local offset, so it rides
            // with the claw.
            other.position = ballParenTransform.position;
            other.SetParent(ballParenTransform);
            other.localPosition = Vector3.zero;
            capturedCapsule = other;
            isCapsuleCaptured = true;

            StartCoroutine(HoldPause(other));
        }

        MoveUp();
    }

    IEnumerator FailPause()
    {
        yield return new WaitForSeconds(0.5f);
        MoveUp();
    }
    IEnumerator HoldPause(Transform other)
    {
        yield return new WaitForSeconds(0.5f);
        // A failed hold drops the capsule during the ascent through RelaxClaws.
        if (!CalcChancesToHold(other.GetComponent<Capsule>().GetQuality()))
        {
            RelaxClaws();
        }
    }
}
