/*
 * Moves the hero to one tapped target at a time and plays its fight sequence there. BeginGoTarget
 * ignores new targets while isBusy is set. FixedUpdate then steps the hero toward the target at
 * speed units per second, switches to fight on arrival, to circle after fightTime and to idle
 * after circleTime, and at idle it clears isBusy. CheckBeginGoTarget is true only while the hero
 * is still flying to that exact point.
 */
using UnityEngine;

/// <summary>
/// The hero: takes a tapped target only while free, flies to it, fights and circles, then idles.
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl instance { get; set; }

    public Animator myAni;
    public float speed;
    public float fightTime;
    public float circleTime;

    Vector3 target;
    bool isGoing;       // flying to the target
    bool isBusy;        // going for or fighting a target
    float stateTimer;

    private void Awake()
    {
        instance = this;
    }

    public void BeginGoTarget(Vector3 _target)
    {
        if (isBusy)
            return;

        isBusy = true;
        isGoing = true;
        target = _target;
        myAni.Play("takeOff");
    }

    public bool CheckBeginGoTarget(Vector3 _target)
    {
        return isGoing && target == _target;
    }

    void FixedUpdate()
    {
        if (isGoing)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            myAni.SetFloat("V", speed);
            // Exact equality holds on arrival because MoveTowards returns the target itself once
            // it is within one step.
            if (transform.position == target)
            {
                isGoing = false;
                myAni.SetFloat("V", 0);
                myAni.Play("fight");
                stateTimer = 0;
            }
            return;
        }

        if (!isBusy)
            return;

        stateTimer += Time.deltaTime;
        if (myAni.GetCurrentAnimatorStateInfo(0).IsName("fight") && stateTimer >= fightTime)
        {
            myAni.Play("circle");
            stateTimer = 0;
        }
        else if (myAni.GetCurrentAnimatorStateInfo(0).IsName("circle") && stateTimer >= circleTime)
        {
            myAni.Play("idle");
            isBusy = false;
        }
    }
}
