/*
 * When Clicked, the button becomes non-interactable while the overlay image's fill drains from 1
 * to 0, and is then re-enabled. The kicking flag makes clicks during a running cooldown do
 * nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonCooldown : MonoBehaviour
{
    [SerializeField] private Button button;
    [SerializeField] private Image image;
    public float cooldown = 3;
    private bool kicking;
    private float cdEndTime;

    private void Awake()
    {
        image.fillAmount = 0;
    }

    void OnEnable()
    {
        button.interactable = true;
        // Deactivating the object stops its coroutines, so this clears a cooldown that was cut off
        // and lets Clicked start a new one.
        kicking = false; 
    }

    public void Clicked()
    {
        if (!kicking)
        {
            kicking = true;
            StartCoroutine(CooldownCoroutine());
        }
    }

    private IEnumerator CooldownCoroutine()
    {
        cdEndTime = Time.time + cooldown;
        button.interactable = false;
        while (cdEndTime > Time.time)
        {
            image.fillAmount = Mathf.Clamp01((cdEndTime - Time.time) / cooldown);
            yield return null;
        }
        image.fillAmount = 0;
        button.interactable = true;
        kicking = false;
    }
}
