/*
 * Holds inspector references to intro and outro UI components and has no behavior.
 */
using UnityEngine;

public class CinemaLines : MonoBehaviour {

    public UI_Intro intro;
    public UI_Outro outro;
}
