/*
 * Simulates one car, player or AI: driving forces, drift handling, wheel visuals, engine-sound
 * inputs and camera targets. FixedUpdate derives speed and a signed spin angle from the rigidbody
 * and applies drift torque and drag based on that angle. It then places the camera dummies and,
 * only while the game is on, applies throttle and steering forces. Update turns the values
 * computed there into gear, rpm, smoke and sound settings for CarSoundScript. Input arrives
 * through public fields: throttle and rotation from the player controls, aiThrottle and aiSteer
 * from AICarController.
 */
using UnityEngine;

public class CarMain : MonoBehaviour
{
    /// <summary>
    /// Source of car specs; Awake needs a scene object named "LevelManager".
    /// </summary>
    LevelManager lManager;
    private Rigidbody rBody;
    public int carType;
    private GameObject _car;
    CarSoundScript sSrp;
    /// <summary>
    /// 0 while touching something and 4 after contact ends; AICarController reads it to detect a
    /// stuck car.
    /// </summary>
    public int CollisionStatus = 4;
    public float CardeploymentHeight = 1.5f;
    bool CarDeployed = true;
    Vector3 wheelPivotTurner;
    bool isRotating;
    /// <summary>
    /// Drift grade set by Positive/Negative: 0 mild, 1 past 50°, 2 past 100°; grades 1 and 2 raise
    /// Gears' lower speed bands.
    /// </summary>
    int skid;
    public GameObject[] exhaust;
    public ParticleSystem smokey;
    public bool changeSlide;

    public Vector3 targetDummy3Lerp;
    public Vector3 dummy3PosA;

    public float camLockValue;
    float tD2SlaveDivider;

    public GameObject SlipPrefab;
    public bool AICar;

    public Transform tireFR, tireFL, tireRR, tireRL, tireFRS, tireFLS, tireRRS, tireRLS, tireFLDummy, tireFRDummy;

    public float tireOrientation;
    public float wheelPositionTest;
    public float finalWheelPosition = -90;
    public float finalWheelPositionValue;

    public float throttle;
    public float rotation;
    /// <summary>
    /// Forward impulse applied by UseNos.
    /// </summary>
    private float nosValue = 135;
    private float acceleration;
    private float wheelRotation;
    public float steeringWheelRotation;

    public float aiSteer;
    public float aiThrottle;

    /// <summary>
    /// Rigidbody speed divided by 4, set in FixedUpdate; for example 40 m/s gives speed 10 and
    /// velocity (speed*2) 20.
    /// </summary>
    public float speed;
    public Vector3 headingVector;
    public Vector3 targetVector;
    public Transform targetDummy;
    public Transform targetDummy2;
    public Transform targetDummy2Slave;
    public Transform targetDummy3;

    public float CarSpinAnglePositive;
    /// <summary>
    /// Signed angle in degrees between motion and facing: 0 when driving straight, and the sign
    /// comes from the cross product's y.
    /// </summary>
    public float CarSpinAngle;

    public Vector3 testCross;

    public bool rpmReset;
    /// <summary>
    /// Kept between 10 and 50 by RpmGenerator, then capped at rpmMax in FixedUpdate.
    /// </summary>
    public float rpm;
    private float rpmCurrent;
    private float rpmMax;
    public float rpmDamping;
    public int gearBox;
    /// <summary>
    /// Gear-dependent rpm target set by Gears and eased toward in RpmGenerator.
    /// </summary>
    public float rpmGearRatio;
    private int gear1SpeedLimitMin;
    private int gear1SpeedLimitMax;
    private int gear2SpeedLimitMin;
    private int gear2SpeedLimitMax;
    /// <summary>
    /// Twice speed; every gear, crash and skid threshold in this class is measured in it.
    /// </summary>
    float velocity;

    /// <summary>
    /// Ramps between 0 and 1 at 3 per second, so a full swing takes about a third of a second;
    /// player steering torque is multiplied by it.
    /// </summary>
    float rotationTimerValue;

    /// <summary>
    /// Base skid pitch; SkidSounds sends it before updating it, so changes are heard one frame
    /// later.
    /// </summary>
    float skidSWITCH;

    void Awake()
    {
        _car = this.gameObject;
        rBody = this._car.rigidbody;

        lManager = GameObject.Find("LevelManager").GetComponent<LevelManager>();

        // The camera choice sets how far behind the car targetDummy2Slave sits.
        tD2SlaveDivider = SelectionDataHolder.cameraC == SelectionDataHolder.SelectedCam.cam1 ? 1.475f : 1.85f;
    }

    // Use this for initialization
    void Start()
    {
        wheelPivotTurner = new Vector3(40, 0, 0);

        sSrp = this.gameObject.GetComponent<CarSoundScript>();

        ParticleRateControl();

        // Needs a CarDataCard on the same object, and the value must be a valid index into
        // CarSpecksList.
        carType = (int)this.gameObject.GetComponent<CarDataCard>().racerType;
        sSrp.intCar = carType;
        // Runs after carType is set and uses the lManager found in Awake.
        CarSpecAssignFunction();

        if (!AICar)
        {
            // Only the player car needs a scene object named "TargetDummy(Clone)", which
            // targetDummy3PositionLerp moves every physics step.
            targetDummy3 = GameObject.Find("TargetDummy(Clone)").transform;
        }

        camLockValue = EaseCamFunc(camLockValue);

        for (float X = 0; X > CollisionStatus; X++)
        {
            camLockValue += 1;
        }
    }

    /// <summary>
    /// Scales smoke emission by quality: none gives no smoke, half halves it; an unlisted value
    /// keeps the default of 1.
    /// </summary>
    void ParticleRateControl()
    {
        switch (SelectionDataHolder.qualityControl)
        {
            case SelectionDataHolder.FXQuality.none:
                particleDevideRatio = 0;
                break;

            case SelectionDataHolder.FXQuality.half:
                particleDevideRatio = .5f;
                break;

            case SelectionDataHolder.FXQuality.full:
                particleDevideRatio = 1;
                break;
            default:
                break;
        }
    }

    void Update()
    {
        CreateSmoke();
        Gears();
        RpmGenerator();
        // Hidden every frame; RPMLimitter may show it again, so the flame lasts a single frame at
        // a time.
        exhaust[LevelData.CarMode].SetActive(false);

        // rpm never exceeds 50 after RpmGenerator, so this fires only when rpm is pinned at the
        // top.
        if (rpm == 50)
        {
            RPMLimitter();
        }
        CarRotationTimer();

        // Front-wheel yaw: -90 + rotation*50, so a rotation of 0.5 gives -65.
        finalWheelPositionValue = finalWheelPosition + rotation * 50;
        sSrp.soundVAl = rpm + (this.speed / 3f) * .3f;
        sSrp.volumeSetter = 1f + this.speed / 100f;
        SkidSounds();
    }

    void CarSpecAssignFunction()
    {
        // Spec value plus 5 per car mode: a spec of 20 in mode 2 gives 30.
        acceleration = lManager.CarSpecksList[carType].speed + LevelData.CarMode * 5;
        wheelRotation = lManager.CarSpecksList[carType].handling + LevelData.CarMode * 5;

        if (AICar)
        {
            // The int overload of Random.Range excludes its maximum, so this subtracts 0–2 and
            // adds 0–1.
            acceleration = acceleration - UnityEngine.Random.Range(0, 3);
            wheelRotation = wheelRotation + UnityEngine.Random.Range(0, 2);

            // AI cars in levels below 6 lose another 5 acceleration.
            if (LevelManager.CurrentLevelofGame < 6)
            {
                acceleration = acceleration - 5;
            }
        }
    }

    /// <summary>
    /// Throttle 1 raises the timer and 0 lowers it; a value strictly between 0 and 1 runs both
    /// branches, which cancel.
    /// </summary>
    void CarRotationTimer()
    {
        if (throttle < 1)
        {
            rotationTimerValue -= Time.deltaTime * 3;

            if (rotationTimerValue <= 0)
            {
                rotationTimerValue = 0;
            }
        }
        if (throttle > 0)
        {
            rotationTimerValue += Time.deltaTime * 3;

            if (rotationTimerValue >= 1)
            {
                rotationTimerValue = 1;
            }
        }
    }
    private float particleDevideRatio = 1f;
    void CreateSmoke()
    {
        // Example: a 30° spin emits 10 times the quality ratio, and 45° emits 25 times it.
        if (CarSpinAngle > 40 || CarSpinAngle < -40)
        {
            smokey.emissionRate = 25 * particleDevideRatio;
        }
        else if (CarSpinAngle > 20 || CarSpinAngle < -20)
        {
            smokey.emissionRate = 10 * particleDevideRatio;
        }
        else
        {
            smokey.emissionRate = 0;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        CollisionStatus = 0;

        // The crash sound is set only for the player, and only above velocity 9 (a rigidbody speed
        // of 18).
        if (velocity > 9)
        {
            if (!AICar)
            {
                sSrp.carCrashSound = 1;
            }
        }
    }

    void OnCollisionExit(Collision col)
    {
        CollisionStatus = 4;
        if (velocity > 9)
        {
            if (!AICar)
            {
                sSrp.carCrashSound = 0;
            }
        }
    }

    /// <summary>
    /// Drift response for negative spin angles, grading drag 1/3/5 at 0/-100/-150 and adding yaw
    /// torque past -50 (doubled for the player, halved for AI past -100). At exactly 0, neither
    /// this nor Positive runs its body, so drag and skid keep their last values.
    /// </summary>
    void Negative()
    {
        if (CarSpinAngle < 0)
        {
            rBody.drag = 1;
            skid = 0;
            if (CarSpinAngle < -50)
            {
                rBody.AddTorque(-_car.transform.up * this.speed, ForceMode.Acceleration);
                rBody.drag = 1;
                skid = 1;
            }

            if (CarSpinAngle < -100)
            {
                rBody.drag = 3;
                skid = 2;
                if (!AICar)
                {
                    rBody.AddTorque(-_car.transform.up * this.speed * 2, ForceMode.Acceleration);
                }
                else
                {
                    rBody.AddTorque(-_car.transform.up * this.speed / 2, ForceMode.Acceleration);
                }
            }
            if (CarSpinAngle < -150)
            {
                rBody.drag = 5;
            }
        }

    }

    /// <summary>
    /// Mirror of Negative for positive spin angles, with torque about +up.
    /// </summary>
    void Positive()
    {
        if (CarSpinAngle > 0)
        {
            this.rigidbody.drag = 1;
            skid = 0;
            if (CarSpinAngle > 50)
            {
                rBody.AddTorque(_car.transform.up * this.speed, ForceMode.Acceleration);
                rBody.drag = 1;
                skid = 1;
            }
            if (CarSpinAngle > 100)
            {
                rBody.drag = 3;
                skid = 2;
                if (!AICar)
                {
                    rBody.AddTorque(_car.transform.up * this.speed * 2, ForceMode.Acceleration);
                }
                else
                {
                    rBody.AddTorque(_car.transform.up * this.speed / 2, ForceMode.Acceleration);
                }
            }
            if (CarSpinAngle > 150)
            {
                rBody.drag = 5;
            }
        }

    }

    float EaseCamFunc(float camLockValue)
    {
        return camLockValue *2;
    }

    /// <summary>
    /// Picks a gear from velocity bands with open ends, so a velocity of exactly 7, 25, 36 or 46,
    /// or one between bands, keeps the previous gear. Example: velocity 30 gives gear 3 and
    /// rpmGearRatio 39. Drifting shifts gear 1's top to 9 and gear 2's bottom to 15.
    /// </summary>
    void Gears()
    {
        rpmReset = false;
        if (skid == 0)
        {
            gear1SpeedLimitMin = 1;
            gear1SpeedLimitMax = 7;
            gear2SpeedLimitMin = 11;
            gear2SpeedLimitMax = 25;
        }

        if (skid == 1 || skid == 2)
        {
            gear1SpeedLimitMin = 1;
            gear1SpeedLimitMax = 9;
            gear2SpeedLimitMin = 15;
            gear2SpeedLimitMax = 25;
        }

        if (velocity > gear1SpeedLimitMin && velocity < gear1SpeedLimitMax)
        {
            gearBox = 1;
            rpmGearRatio = velocity * 2;
            sSrp.soundPitch = 1;
        }

        if (velocity > gear2SpeedLimitMin && velocity < gear2SpeedLimitMax)
        {
            gearBox = 2;
            rpmReset = true;
            rpmGearRatio = velocity * 2;
            sSrp.soundPitch = 1.1f;
        }

        if (velocity > 25 && velocity < 36)
        {
            gearBox = 3;
            rpmReset = true;
            rpmGearRatio = velocity * 1.3f;
            sSrp.soundPitch = 1.2f;
        }

        if (velocity > 36 && velocity < 46)
        {
            gearBox = 4;
            rpmReset = true;
            rpmGearRatio = velocity * 1.15f;
            sSrp.soundPitch = 1.3f;
        }

        if (velocity > 46 && velocity < 50)
        {
            gearBox = 5;
            rpmReset = true;
            rpmGearRatio = velocity;
            sSrp.soundPitch = 1.4f;
        }

        // At or below 0.5 the car is in neutral and rpm is not reset.
        if (velocity <= .5)
        {
            gearBox = 0;
            rpmReset = false;
        }
    }

    /// <summary>
    /// Random.Range(0, 4) gives 0–3, so there is a 1-in-4 chance of showing the exhaust flame and
    /// playing the sound. rpmMax 45 then caps rpm in the next FixedUpdate.
    /// </summary>
    void RPMLimitter()
    {
        int soundSelect = UnityEngine.Random.Range(0, 4);
        if (soundSelect == 2)
        {
            exhaust[LevelData.CarMode].SetActive(true);
            if (SelectionDataHolder.IsSoundOn)
            {
                FMOD_StudioSystem.instance.PlayOneShot("event:/DFF/Exhaust", transform.position);
            }
        }

        rpmMax = 45;
    }

    /// <summary>
    /// rpm climbs with speed; in gears 2–5 it is replaced by rpmDamping, which lies 20% of the way
    /// from rpm toward rpmGearRatio as of the last frame. For example, rpm 40 and a target of 30
    /// give 38.
    /// </summary>
    void RpmGenerator()
    {
        rpmMax = 50;

        rpm += Time.smoothDeltaTime * (speed) * 6f;
        if (rpmReset)
        {
            rpm = rpmDamping;
        }
        rpm = Mathf.Clamp(rpm, 10, 50);

        if (gearBox == 1)
        {
            rpmCurrent = 20;
        }
        rpmDamping = Mathf.Lerp(rpm, rpmGearRatio, .2f);


    }

    void Speedometer()
    {
        // Squared speed over 150: a speed of 30 m/s gives 6.
        sSrp.speedSignVal = rBody.velocity.sqrMagnitude / 150;
    }

    /// <summary>
    /// Player arrow steering checks right first, so right wins when both flags are set; AI steering
    /// torque is applied only while isRotating is false.
    /// </summary>
    void CarMovement()
    {
        if (!AICar)
        {
            rBody.AddForce(transform.forward * acceleration * throttle, ForceMode.Acceleration);
            // The arrow controller uses discrete left/right flags; steering-wheel mode scales
            // torque by the analog rotation value.
            if (SelectionDataHolder.controller == SelectionDataHolder.ControlType.steeringArrow)
            {
                if (GameManager.turnRight)
                {
                    rBody.AddTorque(transform.up * wheelRotation * rotationTimerValue, ForceMode.Acceleration);
                }
                else if (GameManager.turnLeft)
                {
                    rBody.AddTorque(-transform.up * wheelRotation * rotationTimerValue, ForceMode.Acceleration);
                }
            }
            else if (SelectionDataHolder.controller == SelectionDataHolder.ControlType.steeringWheel)
            {
                rBody.AddTorque(transform.up * rotationTimerValue * rotation * wheelRotation, ForceMode.Acceleration);
            }

        }
        else
        {
            rBody.AddForce(transform.forward * acceleration * aiThrottle, ForceMode.Acceleration);
            if (!isRotating)
            {
                rBody.AddTorque(transform.up * wheelRotation * aiSteer, ForceMode.Acceleration);
            }
        }
    }

    void FixedUpdate()
    {
        // Caps rpm at rpmMax, which is 45 if RPMLimitter ran since the last RpmGenerator call.
        rpmCurrent = Mathf.Clamp(rpm, 0, rpmMax);
        rpm = rpmCurrent;
        velocity = speed * 2;
        wheelRotations();
        if (!AICar)
        {
            targetDummy3PositionLerp();
        }
        // Forward is scaled to the velocity's length, which leaves the angle unchanged; at zero
        // velocity the angle is 0.
        CarSpinAngle = Vector3.Angle(rBody.velocity, rBody.transform.forward * rBody.velocity.magnitude);
        testCross = Vector3.Cross(rBody.velocity, rBody.transform.forward * rBody.velocity.magnitude);
        if (testCross.y < 0)
        {
            CarSpinAngle = -CarSpinAngle;
        }
        if (CarSpinAngle > 0)
        {
            Positive();
        }
        else
        {
            Negative();
        }

        // Camera dummies: one ahead by speed/3, one turned against the spin, and one at a distance
        // set by the camera choice.
        targetDummy.transform.localPosition = new Vector3(0, 0, (this.rigidbody.velocity.magnitude / 3f));
        targetDummy2.transform.localEulerAngles = new Vector3(0, -CarSpinAngle, 0);
        targetDummy2Slave.transform.localPosition = new Vector3(0, 0, (this.rigidbody.velocity.magnitude / (tD2SlaveDivider)));

        if (AICar)
        {
            if (changeSlide)
            {
                // CarSpinAngle is in degrees, so it is turned into radians for Mathf.Cos; the factor
                // falls from 6.35 going straight to 1.35 fully sideways.
                float antiSlideRatio = ((1.35f) + Mathf.Pow(Mathf.Cos(CarSpinAngle * Mathf.Deg2Rad), 2) * 5);
                float sideWaysSped = transform.InverseTransformDirection(rBody.velocity).x;
                rBody.AddRelativeForce(Vector3.right * -sideWaysSped * antiSlideRatio);
            }
        }
        // Car type 2 always gets a lighter sideways damping: full when going straight, none when
        // fully sideways.
        if (carType == 2)
        {
            float antiSlideRatio = (Mathf.Pow(Mathf.Cos(CarSpinAngle * Mathf.Deg2Rad), 2));
            float sideWaysSped = transform.InverseTransformDirection(rBody.velocity).x;
            rBody.AddRelativeForce(Vector3.right * -sideWaysSped * antiSlideRatio);
        }

        CarSpinAnglePositive = Mathf.Abs(CarSpinAngle);
        // Updated after the drift code, so Positive/Negative use the previous step's speed.
        speed = rBody.velocity.magnitude / 4;

       
            if (GameManager.isGameOn)
            {
                CarMovement();
                if (!AICar)
                {
                    Speedometer();
                }
            }
       
    }

    public void UseNos()
    {
        // Forward impulse plus a downward push that presses the car onto the track.
        rBody.AddForce(transform.forward * nosValue, ForceMode.Impulse);
        rBody.AddForce(-transform.up * 400, ForceMode.Acceleration);



    }

    /// <summary>
    /// Wheel roll is speed squared: speed 6 gives 36, so the front wheels turn 12° and the rear 24°
    /// per call. Below speed 4, while the game is on, the rear wheels instead spin a fixed 80° per
    /// call.
    /// </summary>
    private void wheelRotations()
    {
        tireFLDummy.transform.localEulerAngles = new Vector3(40, finalWheelPositionValue, 0);
        tireFRDummy.transform.localEulerAngles = new Vector3(40, finalWheelPositionValue, 0);
        Vector3 wheelRollAmount = new Vector3(Mathf.Pow(speed, 2), 0, 0);
        tireFL.transform.Rotate(wheelRollAmount / 3f);
        tireFR.transform.Rotate(wheelRollAmount / 3f);
        tireFLS.transform.Rotate(wheelRollAmount / 3f);
        tireFRS.transform.Rotate(wheelRollAmount / 3f);

        if (speed > 3)
        {
            tireRL.transform.Rotate(wheelRollAmount / 1.5f);
            tireRR.transform.Rotate(wheelRollAmount / 1.5f);
            tireRLS.transform.Rotate(wheelRollAmount / 1.5f);
            tireRRS.transform.Rotate(wheelRollAmount / 1.5f);
        }
        else if (GameManager.isGameOn)
        {
            tireRL.transform.Rotate(wheelPivotTurner * 2);
            tireRR.transform.Rotate(wheelPivotTurner * 2);
            tireRLS.transform.Rotate(wheelPivotTurner * 2);
            tireRRS.transform.Rotate(wheelPivotTurner * 2);
        }
    }

    void SkidSounds()
    {
        sSrp.skidValue = CarSpinAnglePositive;
        sSrp.skidVelocity = velocity / 10f;
        sSrp.skidPitch = skidSWITCH + velocity / 100f;

        // A positive spin has a 0.05 higher pitch base than a negative one; below velocity 12, or
        // within ±1°, skidSWITCH keeps its old value.
        if (CarSpinAngle > 1)
        {
            if (velocity > 20)
            {
                skidSWITCH = .8f - speed / 100;
            }
            else if (velocity > 15)
            {
                skidSWITCH = .75f - speed / 100;
            }
            else if (velocity > 12)
            {
                skidSWITCH = .7f - speed / 100;
            }
        }
        else if (CarSpinAngle < -1)
        {

            if (velocity > 20)
            {
                skidSWITCH = .75f - speed / 100;
            }
            else if (velocity > 15)
            {
                skidSWITCH = .7f - speed / 100;
            }
            else if (velocity > 12)
            {
                skidSWITCH = .65f - speed / 100;
            }
        }
    }


    /// <summary>
    /// Rate deltaTime*speed/2, so the camera target follows more tightly at speed and stays put
    /// when the car is stopped.
    /// </summary>
    void targetDummy3PositionLerp()
    {
        dummy3PosA = targetDummy2Slave.transform.position;
        targetDummy3Lerp = dummy3PosA;
        targetDummy3.transform.localPosition = Vector3.Lerp(targetDummy3.transform.localPosition, targetDummy3Lerp, Time.deltaTime * this.speed / 2f);
        targetDummy3.transform.localRotation = Quaternion.Lerp(targetDummy3.transform.localRotation, targetDummy2.transform.rotation, Time.deltaTime * this.speed / 2f);
    }
}
