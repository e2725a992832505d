/*
 * Toggles a door by playing one Animation clip on the first child, forward to open and backward
 * from its end to close, with a door sound each time. animationfired blocks new requests until the
 * DoorIsMoving coroutine sees the clip stop, so input during a swing is ignored. openorclose
 * records which way the next swing goes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DoorState : MonoBehaviour
{

    public bool openorclose = false;
    public string animationName;
    private Animation animationcomponent;
    private bool animationfired = false;

    public AudioClip doorSound;
    // Use this for initialization
    void Start ()
    {
        animationcomponent = transform.GetChild(0).GetComponent<Animation>();
	}

    public void PerformDoorAction()
    {
        // The else below belongs to the inner if, so both directions are gated by animationfired.
        if(!animationfired)
        if(!openorclose)
        {
            animationcomponent[animationName].speed = 1.0f;
            animationcomponent.Play(animationName);
            openorclose = animationfired = true;
            GetComponent<AudioSource>().PlayOneShot(doorSound);
            StartCoroutine(DoorIsMoving());
        }
        else
        {
            animationcomponent[animationName].speed = -1.0f;
            // Backward playback starts from the clip's last frame so the door swings from open
            // back to closed.
            animationcomponent[animationName].time = animationcomponent[animationName].length;
            animationcomponent.Play(animationName);
            openorclose = false;
            animationfired = true;
            GetComponent<AudioSource>().PlayOneShot(doorSound);
            StartCoroutine(DoorIsMoving());
        }
    }

    private IEnumerator DoorIsMoving()
    {
        while(animationcomponent.IsPlaying(animationName))
        {
            yield return null;
        }
        animationfired = false;
    }
}
