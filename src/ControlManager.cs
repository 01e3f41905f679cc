/*
 * Turns player input into steering flags and a steering-wheel value for the active player's
 * ThrottleAndSteerControl. Awake reads the control and throttle choices from SelectionDataHolder
 * and subscribes to the lap reset event. Start finds the player component and measures the wheel.
 * Each frame Update feeds wheelRotValue to the player in wheel mode and lets it settle toward zero
 * while not steering. During play it reads the mouse on desktop or touches on Android and iOS,
 * writing the static turn and throttle flags on GameManager. ActivateControls relies on the screen
 * ratio that Awake computes.
 */
using UnityEngine;

public class ControlManager : MonoBehaviour {

    //left and right arrow all references
    public static int ControlType;
    /// <summary>
    /// Filled once in Awake from SelectionDataHolder.throttle through IntToBool; being static, the
    /// last Awake to run sets it for every reader.
    /// </summary>
    public static bool isAutoThrottle;
    public GUITexture lArrow;
    public GUITexture rArrow;

    public GUITexture steeringWheelBase;
    public GUITexture steeringWheelTop;

    private GameObject _player;

    private ThrottleAndSteerControl TnSControl;

    public GameManager gMan;

    private float actualRatio;

    private float scrHeight;

    private float scrWidth;

    /// <summary>
    /// Wheel angle passed to SteerControl each frame in steering-wheel mode; WheelLerp pulls it
    /// back toward zero whenever CanSteer is false.
    /// </summary>
    public float wheelRotValue;

    private bool _canSteer = false;

    public bool CanSteer
    {
        get {
            return _canSteer;
        }

        set {
            _canSteer = value;
        }
    }

    /// <summary>
    /// Wheel center in pixels when a touch begins on it: the inset's left edge plus halfBarWidth,
    /// so xMin 100 with width 200 gives 200.
    /// </summary>
    private float originalX;
    private float originalMouseX;

    private float halfBarWidth;

    //ratio between current screen size and the target display size
    public float desiredRatio = 1f;

    //steer left max
    private float minVal = -1f;

    //steer right max
    private float maxVal = 1f;

    /// <summary>
    /// Y scale left by the latest Scaler call, read back by TestPixelRead.
    /// </summary>
    private float scaledY;

    private Vector2 startPos = Vector2.zero;
    /// <summary>
    /// Finger that began on the wheel; -1 means none and is restored when a touch ends over the
    /// wheel.
    /// </summary>
    private int fingerId = -1;

    private Touch tempTouch;


    void Awake() {

        scrHeight = Screen.height;
        scrWidth = Screen.width;

        //at start finds the ratio
        actualRatio = scrWidth / scrHeight;

        ControlType = (int)SelectionDataHolder.controller;

        isAutoThrottle = ((int)SelectionDataHolder.throttle).IntToBool();

        // LapReset removes itself, so this handler runs at most once per subscription; OnDestroy
        // covers the case where it never fires.
        EventManager.LapReset += LapReset;

    }

    void Start() {

        TnSControl = GeneralInitializer.activePlayer.GetComponent<ThrottleAndSteerControl>();

        // Measured once from the wheel top's pixel inset; later inset changes are not picked up.
        halfBarWidth = (steeringWheelTop.pixelInset.xMax - steeringWheelTop.pixelInset.xMin)/2;
    }

    //bir nevi faktor gibi bişey bu, pc ve tablete göre oluyor
    private Vector3 Scaler(Vector3 scaleCandidate) {


        Vector3 temp = scaleCandidate;

        // Divides y by desiredRatio / actualRatio: with desiredRatio 1 on a 1920x1080 screen,
        // where the ratio is about 1.78, a y of 0.1 becomes about 0.178, so arrows grow on wider
        // screens.
        temp.y /= (desiredRatio / actualRatio);

        scaledY = temp.y;

        return temp;
    }

    private int TestPixelRead(Vector3 temp) {

        // Half of temp.y in pixels plus scaledY in pixels; with temp.y 0.1, scaledY 0.178 and
        // height 1080 this is 54 + 192.24, truncated to 246.
        return (int)(temp.y * scrHeight / 2 + (scaledY * scrHeight));

    }

    private int ScaleToPixel(Vector3 scale2) {

        // Example: a scaled y of 0.178 on a 1080-pixel screen gives 192.24 / 1.75, truncated to
        // 109.
        return (int)(scale2.y * scrHeight / 1.75f);

    }

    private void LapReset()
    {
        EventManager.LapReset -= LapReset;
    }

    // A scene left without a lap reset keeps no handler of this object.
    void OnDestroy()
    {
        EventManager.LapReset -= LapReset;
    }

    public void ActivateControls() {

        // Scales the arrows' current localScale, so each call of ActivateControls compounds on the
        // previous one.
        lArrow.transform.localScale = Scaler(lArrow.transform.localScale);
        rArrow.transform.localScale = Scaler(rArrow.transform.localScale);


        lArrow.pixelInset = new Rect(0, ScaleToPixel(lArrow.transform.localScale), 0, 0);
        rArrow.pixelInset = new Rect(0, ScaleToPixel(rArrow.transform.localScale), 0, 0);

        // Viewport x positions at 0.12 and 0.88 of the screen width, keeping the existing y and z.
        lArrow.transform.position = new Vector3(0.12f, lArrow.transform.position.y, lArrow.transform.position.z);
        rArrow.transform.position = new Vector3(0.88f, rArrow.transform.position.y, rArrow.transform.position.z);

        //ENABLE ANYWAY
        lArrow.enabled = true;
        rArrow.enabled = true;

    }

    void WheelLerp() {

        // Moves fixedDeltaTime*8 of the remaining angle toward zero per call: with fixedDeltaTime
        // 0.02, 30 becomes 25.2. It uses the fixed step, not frame time, so the settle speed
        // follows the frame rate.
        wheelRotValue = Mathf.Lerp(wheelRotValue, 0, Time.fixedDeltaTime * 8);
    }

    void MouseControl() {



        if (!GameManager.isGamePaused) {


            // While the button is held, arrow hits only set flags; nothing clears them until
            // release, so sliding off an arrow keeps it turning.
            if (Input.GetMouseButton(0)) {

                if (SelectionDataHolder.controller == SelectionDataHolder.ControlType.steeringArrow) {

                    if (lArrow.HitTest(Input.mousePosition)) {
                        GameManager.turnLeft = true;
                    }

                    if (rArrow.HitTest(Input.mousePosition)) {
                        GameManager.turnRight = true;
                    }
                }
            }
            else {
                GameManager.turnRight = false;
                GameManager.turnLeft = false;
                GameManager.throttleUp = false;

                CanSteer = false;
                WheelLerp();
            }
        }
    }




    private void GUIActivationManager() {

        // Pausing hides the arrows; unpausing shows them again only in arrow mode, and other modes
        // leave their enabled state as it was.
        if (GameManager.isGamePaused) {
            lArrow.enabled = false;
            rArrow.enabled = false;
        }
        else if (SelectionDataHolder.controller == SelectionDataHolder.ControlType.steeringArrow) {
            lArrow.enabled = true;
            rArrow.enabled = true;
        }

    }


    void Update() {

        // Runs outside play and during pause as well, so the wheel keeps sending its decaying
        // value to SteerControl.
        if(SelectionDataHolder.controller == SelectionDataHolder.ControlType.steeringWheel)
        {
            TnSControl.SteerControl(wheelRotValue);
        }

        if(!CanSteer)
        {
            WheelLerp();
        }

        if(GameManager.isGameOn)
        {
            GUIActivationManager();

            //eğitemel android değilse
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                MouseControl();

            }





            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                if (!GameManager.isGamePaused)
                {
                    if (Input.touchCount > 0)
                    {




                        // Every touch checks both arrows. Only the first touch clears a flag when it
                        // is off that arrow, so a later touch elsewhere keeps a held arrow turning.
                        for (int i = 0, j = Input.touchCount; i < j; i++)
                        {
                            Touch tempTouchLocal = Input.GetTouch(i);


                            // A touch beginning on the wheel starts steering and records the wheel
                            // center, the start point and the finger.
                            if (steeringWheelTop.HitTest(tempTouchLocal.position) && tempTouchLocal.phase == TouchPhase.Began)
                            {

                                CanSteer = true;

                                originalX = steeringWheelTop.pixelInset.xMin + halfBarWidth;

                                startPos = tempTouchLocal.position;
                                fingerId = tempTouchLocal.fingerId;

                            }

                            // Steering clears only if the lift happens over the wheel; a lift
                            // elsewhere leaves CanSteer set until the touch count drops to zero.
                            if (steeringWheelTop.HitTest(tempTouchLocal.position) && tempTouchLocal.phase == TouchPhase.Ended)
                            {

                                CanSteer = false;

                                fingerId = -1;
                            }


                            if (rArrow.HitTest(tempTouchLocal.position)  )
                            {
                                GameManager.turnRight = true;

                            }

                            // A touch ending on the arrow clears the flag that the check above
                            // just set, so it is false after that frame.
                            if (rArrow.HitTest(tempTouchLocal.position) && tempTouchLocal.phase == TouchPhase.Ended)
                            {
                                GameManager.turnRight = false;

                            }


                            if (i == 0 && !rArrow.HitTest(tempTouchLocal.position) )
                            {
                                GameManager.turnRight = false;

                            }

                            if (lArrow.HitTest(tempTouchLocal.position))
                            {
                                GameManager.turnLeft = true;

                            }
                            if (lArrow.HitTest(tempTouchLocal.position) && tempTouchLocal.phase == TouchPhase.Ended)
                            {
                                GameManager.turnLeft = false;

                            }

                            if (i == 0 && !lArrow.HitTest(tempTouchLocal.position) )
                            {
                                GameManager.turnLeft = false;

                            }

                        }

                    }
                    else
                    {
                        // With no touches, steering stops and the wheel starts settling; the turn
                        // flags keep whatever the last touch pass left.
                        CanSteer = false;
                    }



                }


            }
        }
        
    }

}
