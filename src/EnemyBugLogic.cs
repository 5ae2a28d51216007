/*
 * Drives one enemy bug each physics step: it heads for the core, turns to a wire its detection
 * cone reports, bites the wire or attacks the core on arrival, and swaps between moving and biting
 * animations. The cone sets the range flags through HitWire and HitCore, and FixedUpdate then
 * drops a lost wire, runs the core and wire checks, moves, and updates the animation.
 */
using UnityEngine;

public class EnemyBugLogic : MonoBehaviour
{
    public bool SetOnFire;
    [Space(20)]
    public bool WireInRange, CoreInRange;
    public bool AttackedCore, BitingWire, PlayBitingAnimation;
    public GameObject CoreTarget, WireTarget, WireInfo;
    public float MovementSpeed;

    // ANIMATIONS
    public GameObject DeathAnimation;
    public SpriteAnimator SA_Moving, SA_Biting;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        // Speed swings between 0 and 0.8 over time, so each step moves 0 to 0.008 units. It is
        // recomputed every step, so a zero set by the checks below stops only this step's move.
        MovementSpeed = Mathf.PingPong(Time.time * 2 + 0.4f, 0.8f);
        CheckIfWireAlive();
        CheckIfCloseEnoughToCore();
        CheckIfCloseEnoughToWire();
        EnemyMovement();
        // Each animator's enabled flag records which animation runs, so the swap happens once per
        // change. After AttackedCore the animation is left as it is.
        if (PlayBitingAnimation && !AttackedCore)
        {
            if (SA_Biting.enabled == false)
            {
                SA_Moving.StopRepeat();
                SA_Biting.StartAnimation();
                SA_Moving.enabled = false;
                SA_Biting.enabled = true;
            }
        }
        else if (!PlayBitingAnimation && !AttackedCore)
        {
            if (SA_Moving.enabled == false)
            {
                SA_Moving.StartAnimation();
                SA_Biting.StopRepeat();
                SA_Moving.enabled = true;
                SA_Biting.enabled = false;
            }
        }
    }

    void EnemyMovement()
    {
        if (WireInRange)
        {
            transform.position = Vector3.MoveTowards(transform.position, WireTarget.transform.position, MovementSpeed / 100);
            // Forward is fixed at +z and the target direction is used as up, so the sprite's up
            // axis points at the target.
            transform.LookAt(transform.position + new Vector3(0, 0, 1), WireTarget.transform.position - transform.position);
        }
        else if (CoreInRange)
        {
            transform.position = Vector3.MoveTowards(transform.position, CoreTarget.transform.position, MovementSpeed / 100);
            transform.LookAt(transform.position + new Vector3(0, 0, 1), CoreTarget.transform.position - transform.position);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, CoreTarget.transform.position, MovementSpeed / 100);
            transform.LookAt(transform.position + new Vector3(0, 0, 1), CoreTarget.transform.position - transform.position);
        }
    }

    void CheckIfWireAlive()
    {
        // A destroyed Wire compares equal to null in Unity, so after the wire is removed the bug
        // heads for the core again.
        if (WireInRange && WireInfo == null)
        {
            Debug.Log("No Wire");
            WireInRange = false;
        }
    }

    void CheckIfCloseEnoughToCore()
    {
        if (CoreInRange && !WireInRange)
        {
            float distance = Vector2.Distance(gameObject.transform.position, CoreTarget.transform.position);
            // AttackedCore keeps the one-second DestroySelf from being scheduled again every step
            // while the bug sits at the core.
            if (distance <= 1f)
            {
                PlayBitingAnimation = true;
                MovementSpeed = 0;
                if (!AttackedCore)
                {
                    Invoke("DestroySelf", 1f);
                    AttackedCore = true;
                }
            }
        }
    }

    void DestroySelf()
    {
        CoreTarget.GetComponent<Node>().TakeDamage(10);
        GameObject DeathAN = Instantiate(DeathAnimation, this.gameObject.transform);
        // The death animation is unparented so it outlives the bug's Destroy.
        DeathAN.transform.parent = null;
        Destroy(gameObject);
    }

    void CheckIfCloseEnoughToWire()
    {
        if (WireInRange)
        {
            float distance = Vector2.Distance(gameObject.transform.position, WireTarget.transform.position);
            // Within 0.4 units and without a surge, the bug bites for 20 at most once a second,
            // and ResetBite clears BitingWire. Five bites bring 100 health to 0 and the sixth
            // removes the wire. During a surge the bug dies instead and PlayerPrefs DeadBugs goes
            // up by one.
            if (distance <= 0.4f)
            {
                if (!WireInfo.GetComponent<Wire>().powerSurgeOn)
                {
                    MovementSpeed = 0;
                    if (!BitingWire)
                    {
                        WireInfo.GetComponent<Wire>().TakeDamage(20);
                        PlayBitingAnimation = true;
                        Invoke("ResetBite", 1f);
                        BitingWire = true;
                    }
                }
                else
                {
                    PlayerPrefs.SetInt("DeadBugs",  PlayerPrefs.GetInt("DeadBugs") + 1);
                    GameObject DeathAN = Instantiate(DeathAnimation, this.gameObject.transform);
                    DeathAN.transform.parent = null;
                    Destroy(gameObject);
                }
            }
        }
    }

    void ResetBite()
    {
        CancelInvoke("ResetBite");
        BitingWire = false;
        PlayBitingAnimation = false;
    }

    public void HitWire(GameObject Target, GameObject WireInfoX)
    {
        // The first wire reported wins. Others are ignored until it is lost, and none is taken
        // once the core is in range.
        if (!CoreInRange && !WireInRange)
        {
            WireTarget = Target;
            WireInfo = WireInfoX;
            WireInRange = true;
        }
    }

    public void HitCore(GameObject Target)
    {
        // Only the flag is set, and the bug moves to CoreTarget, which the spawner assigns.
        if (!CoreInRange)
        {
            CoreInRange = true;
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {

        if (collision.gameObject.CompareTag("Firewall"))
        {
            GameObject DeathAN = Instantiate(DeathAnimation, this.gameObject.transform);
            DeathAN.transform.parent = null;
            Destroy(gameObject);
        }
    }
}
