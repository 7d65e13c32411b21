/*
 * Patrols an enemy left and right, and once it is clicked and the player reaches it, plays its
 * death in step with the player's animation, shatters it into pieces and releases souls. Move runs
 * every physics step until the enemy is targeted, and trigger hits on objects tagged "stop" flip
 * its direction and facing. OnMouseDown sends the player toward this position and sets readyToDie
 * from the player's check. Update then drives DongBoVoiPlayer through the aim, die and break
 * steps. BreakBody starts a timer that FromBreakBodyToShowTheSoul counts in FixedUpdate before
 * scattering the souls once.
 */
using UnityEngine;

public class DevilControl : MonoBehaviour
{
    public Animator myAni;

    public Animator aimAni;

    public GameObject[] breakObj;
    public GameObject breakParent;

    public GameObject particleBlood;
    /// <summary>
    /// Each fragment gets a force magnitude picked at random between breakForceMin and
    /// breakForceMax, and the torque range below works the same way.
    /// </summary>
    public float breakForceMax;
    public float breakForceMin;

    public float breakTorqueMax;
    public float breakTorqueMin;

    public GameObject body;
    public GameObject aim;

    bool moveEnable = true;
    bool moveLeft = true;

    bool moveChangeEnable = true;
    public float moveSpeed;

    public GameObject soulParent;
    public GameObject[] souls;
    public float soulForce;


    public float soulDelayToShow;
    float soulDelayTimer;
    bool enableFromBreakBodyToShowTheSoul;

    /// <summary>
    /// Set only by the player's check on click. While it is true, DongBoVoiPlayer stops movement
    /// and follows the player's animation. It is cleared once the body breaks, so the break runs
    /// only once.
    /// </summary>
    bool readyToDie;
    void Update()
    {
        DongBoVoiPlayer();
    }

    void FixedUpdate()
    {
        Move();
        FromBreakBodyToShowTheSoul();
    }

    void OnMouseDown()
    {
        PlayerControl.instance.BeginGoTarget(transform.position);
        // BeginGoTarget is called first, and the result of CheckBeginGoTarget then decides whether
        // this enemy starts reacting.
        readyToDie = PlayerControl.instance.CheckBeginGoTarget(transform.position);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "stop" && moveChangeEnable)
        {
            // Scale x is kept positive while moving left and negative while moving right, so the
            // sprite mirrors to match its direction.
            moveLeft = !moveLeft;
            Vector3 temp = transform.localScale;
            if (moveLeft)
            {
                temp.x = Mathf.Abs(temp.x);
            }
            else
            {
                temp.x = -Mathf.Abs(temp.x);
            }

            transform.localScale = temp;
        }
    }


    void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "stop" && !moveChangeEnable)
        {
            moveChangeEnable = true;
        }
    }

    /// <summary>
    /// Runs every frame while targeted, stepping through the hero's animation: idle/takeOff shows
    /// the aim, fight starts "die", circle shatters the body.
    /// </summary>
    void DongBoVoiPlayer()
    {
        if (!readyToDie)
            return;

        moveEnable = false;

        if (PlayerControl.instance.myAni.GetCurrentAnimatorStateInfo(0).IsName("idle") ||
            PlayerControl.instance.myAni.GetCurrentAnimatorStateInfo(0).IsName("takeOff"))
        {
            if (!myAni.GetCurrentAnimatorStateInfo(0).IsName("die"))
            {
                aim.SetActive(true);
            }
        }
        if (PlayerControl.instance.myAni.GetCurrentAnimatorStateInfo(0).IsName("fight"))
        {
            if (!myAni.GetCurrentAnimatorStateInfo(0).IsName("die"))
            {
                aim.SetActive(false);
                myAni.Play("die");
            }
        }

        if (PlayerControl.instance.myAni.GetCurrentAnimatorStateInfo(0).IsName("circle"))
        {
            if (myAni.GetCurrentAnimatorStateInfo(0).IsName("die"))
            {
                // Only reached after the player's fight state has started this enemy's die state,
                // so the break needs both steps in that order.
                SoundEffect.instance.Monster.enabled = false;
                SoundManager.instance.soundDemonExplode();
                BreakBody();
                particleBlood.SetActive(true);
                // The object is destroyed five seconds after the break, which keeps the pieces and
                // blood effect visible until then.
                Destroy(gameObject, 5f);
                readyToDie = false;
            }
        }
    }

    void BreakBody()
    {
        body.SetActive(false);
        breakParent.SetActive(true);

        enableFromBreakBodyToShowTheSoul = true;

        for (int i = 0; i < breakObj.Length; i++)
        {
            float _forceAll = Random.Range(breakForceMin, breakForceMax);
            breakObj[i].GetComponent<Rigidbody2D>().gravityScale = 0.2f;
            // Picks a random direction in the unit square and normalizes it, so only the magnitude
            // from the range above sets the push; for example (0.3, -0.4) becomes (0.6, -0.8).
            Vector3 _temp = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
            breakObj[i].GetComponent<Rigidbody2D>().AddForce(Vector3.Normalize(_temp) * _forceAll);

            breakObj[i].GetComponent<Rigidbody2D>().AddTorque(
                Random.Range(breakTorqueMin, breakTorqueMax));
        }
    }

    void Move()
    {
        if (!moveEnable)
            return;

        Vector3 _temp = transform.position;
        if (moveLeft)
        {
            // Called from FixedUpdate, where Time.deltaTime is the fixed step, so the enemy moves
            // moveSpeed units per second.
            _temp.x -= Time.deltaTime * moveSpeed;
        }
        else
        {
            _temp.x += Time.deltaTime * moveSpeed;
        }

        transform.position = _temp;
    }


    void showTheSoul()
    {
        soulParent.SetActive(true);
        for (int i = 0; i < souls.Length; i++)
        {
            Vector3 _temp = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);
            souls[i].GetComponent<Rigidbody2D>().AddForce(Vector3.Normalize(_temp) * soulForce);
        }
    }


    void FromBreakBodyToShowTheSoul()
    {
        if (!enableFromBreakBodyToShowTheSoul)
            return;

        soulDelayTimer += Time.deltaTime;
        // The flag is cleared before showTheSoul runs, so the souls are pushed only once.
        if (soulDelayTimer > soulDelayToShow)
        {
            enableFromBreakBodyToShowTheSoul = false;
            showTheSoul();
        }
    }
}
