/*
 * Relays animation events into two static events, so any script can react to an animation
 * finishing without a reference to the animated object.
 */
using UnityEngine;

public class AnimationEventHandler : MonoBehaviour
{
    public delegate void AnimationOverEventDelegate();

    public static event AnimationOverEventDelegate _JumpAnimationEvent;
    public static event AnimationOverEventDelegate _AnimationOverEvent;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void JumpAnimationOverHandler()
    {
        // The null check skips the call when nobody has subscribed.
        if (_JumpAnimationEvent != null)
        {
            _JumpAnimationEvent();
        }
    }

    public void AnimationOverHandler()
    {
        if (_AnimationOverEvent != null)
        {
            _AnimationOverEvent();
        }
    }
}
