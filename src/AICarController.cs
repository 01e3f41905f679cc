/*
 * Drives an AI car around a looping waypoint set by feeding steering and throttle values into the
 * car's CarMain on every physics step. Awake subscribes to the game-over event and finds the
 * waypoint manager. Start then takes a waypoint set from that manager and caches the CarMain and
 * rigidbody, and navigation depends on both having run. Each step the target waypoint advances
 * once it is inside a speed-dependent radius, and after the last waypoint it wraps to the first.
 * Collision callbacks add up stuck time, and FixedUpdate answers a stuck car with a reverse
 * impulse and a jump back of about a twelfth of the waypoints.
 */
using UnityEngine;
using System;

public class AICarController : MonoBehaviour
{
    /// <summary>
    /// Waypoint set from the manager; currentWP indexes its wayPointArray and is kept between 0 and
    /// the last index.
    /// </summary>
    private WayPointLocal wp;
    private WayPointManager wpManager;
    public CarMain cMain;

    private float _aiSteer;
    private float _aiThrottle;

    private Rigidbody rBody;
    Transform targetWayPoint;
    int currentWP;
    /// <summary>
    /// Random offset in [-0.1, 0.1] added to the throttle; it is rerolled each time a waypoint is
    /// reached.
    /// </summary>
    float throttleDiff;
    float tempSteer;
    /// <summary>
    /// While true, waypoints stop advancing until the car is within 14 scaled units of its current
    /// target.
    /// </summary>
    bool isCarStuck;
    float oldVel;
    bool isCrashOcc;
    bool isAllowedToCheck;
    /// <summary>
    /// Waypoints a stuck car steps back, by integer division: 30 waypoints give 2, and fewer than
    /// 12 give 0.
    /// </summary>
    int wpToBack;
    float reachRadius;
    public bool isBrakeOn;
    float stuckTime;

    public float AISteer
    {
        get { return _aiSteer; }
        set { _aiSteer = value; }
    }

    public float AIThrottle
    {
        get { return _aiThrottle; }
        set { _aiThrottle = value; }
    }

    void Awake ()
    {
        // Removed again in GameOver or OnDestroy, whichever comes first.
        EventManager.GameOver += GameOver;

        // Needs a scene object named "WayPointManager"; Start uses wpManager, so this must run
        // first.
        wpManager = GameObject.Find("WayPointManager").GetComponent<WayPointManager>();

    }

    void Start()
    {
        wp = wpManager.WPSelection();

        cMain = this.gameObject.GetComponent<CarMain>();
        rBody = this.gameObject.rigidbody;
        targetWayPoint = wp.startWayPoint;

        throttleDiff = RandomDifferenceOnThrottle();

        wpToBack = wp.wayPointArray.Length / 12;

        isAllowedToCheck = true;

        currentWP = 0;
        isCarStuck = false;
    }

    void FixedUpdate()
    {
        Debug.DrawLine(transform.position, targetWayPoint.position, Color.green);
        NavigateThrougWP();

        // stuckTime grows only while the car touches something at under 1 unit/s; past 0.2 s of that
        // it counts as stuck, gets a backward shove and targets an earlier waypoint.
        if (stuckTime > .2f)
        {
            isCarStuck = true;
            ReverseImpulse();
            // Example: currentWP 5 with wpToBack 2 gives 3; currentWP 2 gives 0 through the else
            // branch, the same result.
            if (currentWP - wpToBack > 0)
            {
                currentWP = currentWP - wpToBack;
                stuckTime = 0;
            }
            else
            {
                currentWP = 0;
                stuckTime = 0;
            }
        }
    }

    void NavigateThrougWP()
    {
        if (GameManager.isGameOn)
        {
            // The target is lifted to the car's own height, so height differences do not affect
            // steering. The point is then made local and divided by 1.5, so the thresholds 14, 17
            // and 15–25 are in these scaled units; a target 30 world units away reads 20.
            targetWayPoint = wp.wayPointArray[currentWP];
            Vector3 nextWP = transform.InverseTransformPoint(new Vector3(
                targetWayPoint.position.x,
                transform.position.y,
                targetWayPoint.position.z))
                / 1.50f;

            AIThrottle = 1;
            // x over magnitude is the sine of the angle to the target, doubled to the range -2..2,
            // then eased from last step's steer at a rate of deltaTime*7.
            AISteer = Mathf.Lerp(tempSteer, nextWP.x / nextWP.magnitude * 2, Time.deltaTime * 7f);

            cMain.aiSteer = AISteer;
            // Full throttle plus the offset gives a value between 0.9 and 1.1.
            cMain.aiThrottle = AIThrottle + throttleDiff;
            cMain.rotation = AISteer;

            float distance = nextWP.magnitude;

            if (isCarStuck && distance < 14)
            {
                isCarStuck = false;
            }
            // Speed divided by 3 and clamped: 60 gives 20, anything under 45 gives 15, anything
            // over 75 gives 25.
            reachRadius = Mathf.Clamp(rBody.velocity.magnitude / 3, 15, 25);
            tempSteer = AISteer;
            if (!isCarStuck)
            {
                // While braking, the reach radius is fixed at 17 regardless of speed.
                if (distance < (isBrakeOn ? 17 : reachRadius))
                {
                    if (currentWP < wp.wayPointArray.Length - 1)
                    {
                        currentWP++;
                        throttleDiff = RandomDifferenceOnThrottle();
                    }
                    else
                    {
                        // Past the last waypoint the route loops back to index 0.
                        currentWP = 0;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Adds time only while the car is slower than 1 unit/s and CarMain reports contact
    /// (CollisionStatus 0); any other contact frame resets the count.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (isAllowedToCheck)
        {
            if (rBody.velocity.magnitude < 1 && cMain.CollisionStatus == 0)
            {
                stuckTime += Time.fixedDeltaTime;
            }
            else
            {
                stuckTime = 0;
            }
        }
    }

    /// <summary>
    /// Backward impulse plus a yaw impulse about the up axis, so the car turns while backing off.
    /// </summary>
    void ReverseImpulse()
    {
        rBody.AddForce(-rBody.gameObject.transform.forward * 400, ForceMode.Impulse);
        rBody.AddTorque(rBody.gameObject.transform.up * 2400, ForceMode.Impulse);
    }

    /// <summary>
    /// Sorts a copy of the waypoints by distance and targets the nearest. It sets only
    /// targetWayPoint, and NavigateThrougWP reassigns that from currentWP on every step.
    /// </summary>
    void FindClosestWP()
    {
        Transform[] nearestWP = new Transform[wp.wayPointArray.Length];
        Array.Copy(wp.wayPointArray, nearestWP, wp.wayPointArray.Length);

        Array.Sort(nearestWP, (Transform t1, Transform t2) =>
        {
            return Vector3.Distance(t1.position, this.transform.position)
                .CompareTo(Vector3.Distance(t2.position, this.transform.position));
        });

        targetWayPoint = nearestWP[0];
    }

    /// <summary>
    /// currentWP keeps its value and indexes into the new set's array.
    /// </summary>
    public void SwitchWP(int selection)
    {
        wp = wpManager.WPSelection(selection);
    }

    float RandomDifferenceOnThrottle()
    {
        return UnityEngine.Random.Range(-0.1f, 0.1f);
    }

    /// <summary>
    /// Turns on CarMain's sideways-slide damping and fixes the reach radius at 17.
    /// </summary>
    public void ApplyBrake()
    {
        cMain.changeSlide = true;
        isBrakeOn = true;
    }

    public void DisableBrake()
    {
        cMain.changeSlide = false;
        isBrakeOn = false;
    }

    private void GameOver()
    {
        GameOverAI();
        // Unsubscribes itself, so it acts only on the first game-over.
        EventManager.GameOver -= GameOver;
    }

    /// <summary>
    /// A car destroyed before game-over, as when the race is left, is removed from the event too.
    /// </summary>
    void OnDestroy()
    {
        EventManager.GameOver -= GameOver;
    }

    public void GameOverAI()
    {
        // NavigateThrougWP sets the throttle back to 1 only while GameManager.isGameOn is true.
        AIThrottle = 0;
    }

}
