/*
 * Capsule that carries one item and opens on touch. Initialize takes the item id, sets quality
 * from the item's type and spawns the item's model as a child; it has to run before Open, which
 * starts that model turning. PreviewCapsule turns physics off, registers the capsule with
 * PlayerController and lets Update pull it toward the presentation point. Opening plays effects,
 * reports the item to PlayerController and ItemList, and hides the skinned mesh a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Managers;

public class Capsule : MonoBehaviour, ITouchable
{
    private int itemId;
    private int quality;
    [SerializeField] private Transform modelSpawnPosition;
    [SerializeField] private Animator animator;
    [SerializeField] private Rigidbody rb;
    [SerializeField] private ParticleSystem[] openParticles;
    [SerializeField] private ParticleSystem[] previewParticles;
    private bool isOpened;
    private bool isFlyingToTarget;
    private Transform target;
    private ModelRotating modelRotating;

    public void Click()
    {
        if (!isOpened)
        {
            Open();
        }
    }

    void Awake()
    {
        // Holds until SetQuality or Initialize replaces it.
        quality = 1; // default value
    }

    public void Initialize(int id)
    {
        itemId = id;
        quality = (int)ItemList.instance.items[id].myType;
        modelRotating = Instantiate(ItemList.instance.items[itemId].model, modelSpawnPosition.position, Quaternion.Euler(-90, 0, -180), transform).GetComponent<ModelRotating>();
    }

    public void SetQuality(int newQuality)
    {
        quality = newQuality;
    }

    public int GetQuality()
    {
        return quality;
    }

    public void PreviewCapsule()
    {
        target = PlayerController.instance.itemPresentationPoint;
        rb.isKinematic = true;
        rb.useGravity = false;
        this.gameObject.layer = 10;
        GetComponent<Collider>().isTrigger = true;
        isFlyingToTarget = true;
        PlayerController.instance.previewCapsule = this;
        if (previewParticles.Length > 0)
        {
            for (int i = 0; i < previewParticles.Length; i++)
            {
                previewParticles[i].Play();
            }
        }
    }

    private void Update()
    {
        if (isFlyingToTarget)
        {
            // Each frame closes 20% of the remaining distance and half of each angle to zero, so
            // the approach slows as it nears and depends on frame rate.
            transform.position = Vector3.Lerp(transform.position, target.position, 0.2f);
            transform.eulerAngles = new Vector3(Mathf.LerpAngle(transform.eulerAngles.x, 0, 0.5f), Mathf.LerpAngle(transform.eulerAngles.y, 0, 0.5f), Mathf.LerpAngle(transform.eulerAngles.z, 0, 0.5f));
        }
    }

    void Open()
    {
        StartCoroutine(TurnOffMeshRenderer(1));
        AudioManager.PlaySound("capsuleOpening");
        GBNHZshow.Instance.Show("openCapsule");
        PlayerController.instance.ItemHasOpened(itemId);
        modelRotating.StartTurning();
        if (openParticles.Length > 0)
        {
            for (int i = 0; i < openParticles.Length; i++)
            {
                openParticles[i].Play();
            }
        }
        ItemList.instance.AddItem(itemId);
        animator.SetTrigger("open");
        // Set last; Click checks it, so later touches do nothing.
        isOpened = true;
    }

    private IEnumerator TurnOffMeshRenderer(float timer)
    {
        yield return new WaitForSeconds(timer);
        // Looks up the first SkinnedMeshRenderer under the capsule at that moment.
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
    }
}
