/*
 * Shakes the main camera with smooth Perlin-style noise whenever a camera-shake event fires. The
 * shake is full strength for the first half of its duration and fades to nothing by the end. The
 * camera is then put back at the position recorded on enable.
 */
using UnityEngine;
using System.Collections;
using Util;

public class PerlinShake : MonoBehaviour {

    /// <summary>
    /// Setting this in the inspector plays one shake with the current duration and then clears the
    /// flag.
    /// </summary>
    public bool test = false;

    public float duration = 0.5f;
    public float speed = 1.0f;
    public float magnitude = 0.1f;

    // Where the camera rests, taken before any shake: a shake that restarts a running one would
    // otherwise take the shaken place for it.
    Vector3 originalCamPos;

    void OnEnable() {
        originalCamPos = Camera.main.transform.localPosition;
        EventManager.OnCameraShakeEvent += PlayShake;
    }

    void OnDisable() {
        EventManager.OnCameraShakeEvent -= PlayShake;
    }

    public void PlayShake(float shakeDuration) {
        duration = shakeDuration;
        // Unity's overridden null check catches a destroyed component that is still subscribed.
        if (this != null) {
            // Stopping by name before starting restarts the shake rather than running two at once.
            StopCoroutine("Shake");
            StartCoroutine("Shake");
        }
    }

    void Update() {
        if (test) {
            test = false;
            PlayShake(duration);
        }
    }

    IEnumerator Shake() {

        float elapsed = 0.0f;

        // A random offset into the noise field makes each shake follow a different path.
        float randomStart = UnityEngine.Random.Range(-1000.0f, 1000.0f);

        while(elapsed < duration) {
            elapsed += Time.deltaTime;

            float percentComplete = elapsed / duration;
            // The damper is 1 up to the halfway point and then falls linearly to 0. For example,
            // at 75% complete it is 1 − (1.5 − 1) = 0.5.
            float damper = 1.0f - Mathf.Clamp(2.0f * percentComplete - 1.0f, 0.0f, 1.0f);

            float alpha = randomStart + speed * percentComplete;

            float x = Noise.GetNoise(alpha, 0d, 0d) * 2.0f - 1.0f;
            float y = Noise.GetNoise(0d, alpha, 0d) * 2.0f - 1.0f;

            x *= magnitude * damper;
            y *= magnitude * damper;

            // The shake offsets replace the camera's local x and y outright rather than adding to
            // the resting position. Only z is kept from it.
            Camera.main.transform.localPosition = new Vector3(x, y, originalCamPos.z);

            yield return null;
        }

        Camera.main.transform.localPosition = originalCamPos;
    }
}
