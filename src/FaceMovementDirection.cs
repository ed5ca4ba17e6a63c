/*
 * Flips the object horizontally each frame to face the way it moved since the previous frame.
 */
using UnityEngine;

public class FaceMovementDirection : MonoBehaviour
{
    Vector3 _origPos;

    SpriteRenderer spriteRenderer;

    // Use this for initialization
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        _origPos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // The direction is previous minus current, so moving right gives negative x and a scale of
        // -1. A frame with no horizontal movement leaves the scale as it is.
        var direction = _origPos - gameObject.transform.position;

        if (direction.x < 0)
        {
            if (transform.localScale.x != -1)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
        }
        else if (direction.x > 0)
        {
            if (transform.localScale.x != 1)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }

        // Stores this frame's position as the reference for the next frame.
        _origPos = transform.position;
    }
}
