/*
 * A pooled visual effect. When enabled, it plays a random clip from its list through its
 * AudioSource and can turn itself by a random z angle. SetInactive hides it and returns it to the
 * parent it had in Awake.
 */
using UnityEngine;
using System.Collections.Generic;

public class Effect : MonoBehaviour {

    public bool playOnEnable = true;
    public bool rotateOnEnable = false;
    public List<AudioClip> sfxToUse = new List<AudioClip>();
    private AudioSource audioSource;
    private Transform defaultParent;


    private void Awake()
    {
        // The parent is captured once, before any reparenting by the pool user, so SetInactive can
        // restore it.
        defaultParent = transform.parent;
        CacheComponents();
    }

    private void CacheComponents()
    {
        audioSource = GetComponent<AudioSource>();

        if (audioSource == null)
        {
            // Without an AudioSource, sound is switched off so PlayRandomSFX returns before
            // touching the missing source.
            playOnEnable = false;
        }
    }

    private void OnEnable()
    {
        PlayRandomSFX();

        if (rotateOnEnable)
        {
            // Rotate is relative, so each reuse adds to the angle left from the previous one.
            transform.Rotate(new Vector3(0, 0, Random.Range(0f, 180f)));
        }
    }

    public void SetInactive()
    {
        gameObject.SetActive(false);
        // The parent is restored after deactivation because users of the pool may attach the
        // effect elsewhere, as Enemy does with its build-up effect.
        transform.SetParent(defaultParent);
    }

    private void PlayRandomSFX()
    {
        if (!playOnEnable || sfxToUse.Count == 0)
            return;
        try
        {
            audioSource.clip = sfxToUse[UnityEngine.Random.Range(0, sfxToUse.Count)];
        }
        catch (System.Exception e)
        {
            Debug.LogWarning(gameObject);
            Debug.LogWarning(e);
        }

        audioSource.Play();
    }
}
