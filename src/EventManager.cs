/*
 * Relays game-wide notifications between objects that hold no references to each other: a sender
 * calls one of the static raise methods, which invokes the matching event at once, on the caller's
 * thread, with the arguments unchanged. Each raiser skips the call when the event has no
 * subscribers, because invoking a null event would throw. The events are static, so handlers stay
 * attached across scene loads until they are removed, and they keep their target objects reachable
 * until then.
 */
using UnityEngine;

/// <summary>
/// Game-wide events: each raiser passes its arguments on to every subscriber.
/// </summary>
public static class EventManager
{
    /// <summary>
    /// Raised for every destroyed object, whatever byPlayer says, so subscribers must test the flag
    /// themselves.
    /// </summary>
    public static event ObjectDestroyedCall OnObjectDestoyedByPlayer;
    public static event NotificationTextCall OnNotificationTextUpdate;
    public static event StateChangeCall OnOSTstateChange;
    /// <summary>
    /// Uses the same StateChangeCall delegate as OnOSTstateChange and is raised only by ChangeSFX.
    /// </summary>
    public static event StateChangeCall OnSFXstateChange;
    public static event CameraShakeCall OnCameraShakeEvent;
    public static event DropPickupCall OnDropPickupEvent;
    public static event ControlsChangeCall OnControlsChange;
    public static event CameraFocusCall OnCameraFocus;
    public static event ScoreCall OnScoreUpdate;
    public static event HealthBarCall OnHealthBarUpdate;

    public delegate void ObjectDestroyedCall(GameObject destroyedObject, bool byPlayer);
    public delegate void NotificationTextCall(string text);
    public delegate void StateChangeCall(bool newState);
    public delegate void CameraShakeCall(float duration);
    public delegate void DropPickupCall(Drop_Control.Drop_TYPES type);
    public delegate void ControlsChangeCall(Controls.Type newType);
    public delegate void CameraFocusCall(Vector3 targetPosition, float targetCameraSize);
    public delegate void ScoreCall(int score);
    public delegate void HealthBarCall(float health);

    /// <summary>
    /// Handlers run in the order they subscribed; if one of them throws, the later ones are skipped
    /// and the exception reaches the caller.
    /// </summary>
    public static void ObjectDestroyed(GameObject destroyedObject, bool byPlayer)
    {
        if (OnObjectDestoyedByPlayer != null)
        {
            OnObjectDestoyedByPlayer(destroyedObject, byPlayer);
        }
    }

    public static void UpdateNotificationText(string text)
    {
        if (OnNotificationTextUpdate != null)
        {
            OnNotificationTextUpdate(text);
        }
    }

    public static void ChangeOST(bool newState)
    {
        if (OnOSTstateChange != null)
        {
            OnOSTstateChange(newState);
        }
    }

    public static void ChangeSFX(bool newState)
    {
        if (OnSFXstateChange != null)
        {
            OnSFXstateChange(newState);
        }
    }

    public static void BeginCameraShake(float duration)
    {
        if (OnCameraShakeEvent != null)
        {
            OnCameraShakeEvent(duration);
        }
    }

    /// <summary>
    /// Drop_Control calls this from OnTriggerEnter2D before it deactivates the drop, so the drop is
    /// still active while the handlers run.
    /// </summary>
    public static void PickUpDrop(Drop_Control.Drop_TYPES type)
    {
        if (OnDropPickupEvent != null)
        {
            OnDropPickupEvent(type);
        }
    }

    public static void ChangeControls(Controls.Type newType)
    {
        if (OnControlsChange != null)
        {
            OnControlsChange(newType);
        }
    }

    public static void FocusCamera(Vector3 targetPosition, float targetCameraSize)
    {
        if (OnCameraFocus != null)
        {
            OnCameraFocus(targetPosition, targetCameraSize);
        }
    }

    public static void UpdateScore(int score)
    {
        if (OnScoreUpdate != null)
        {
            OnScoreUpdate(score);
        }
    }

    public static void UpdateHealthBar(float health)
    {
        if (OnHealthBarUpdate != null)
        {
            OnHealthBarUpdate(health);
        }
    }
}
