/*
 * Drives a wheeled vehicle from on-screen pads. Each frame Update raycasts from hcamera under the
 * mouse (in the editors) or under each touch (elsewhere) to find hits on GasPad, BreakPad, GearPad
 * or hornButton. It sets the apply_gas, apply_brakes and isForwardGear flags and turns them into
 * power and brake values for the four WheelColliders reached through GetCollider, along with
 * steering and the disk and tyre rotations. Start must run first: it places the pads, reads player
 * preferences and creates the looping idle AudioSource whose pitch Update raises and lowers as
 * engine sound. Pause and the sound methods are public entry points that change this state.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]

public class CarController : MonoBehaviour {
	
	/// <summary>
	/// Indexed 0 to 3 by GetCollider; wheels 0 and 1 take the steer angle, and wheels 2 and 3
	/// always take drive torque.
	/// </summary>
	public Transform[] wheels;
    /// <summary>
    /// Entries 0 and 1 are turned about y to show the steering of wheels 0 and 1.
    /// </summary>
    public Transform[] frdisks;
    /// <summary>
    /// Each tyre entry spins with the rpm of the wheel at the same index.
    /// </summary>
    public Transform[] tyre;
    GameObject car;

	public Vector3 Center_of_Mass;
    /// <summary>
    /// Replaces Center_of_Mass only on frames where the brake is applied; Update restores the
    /// normal one at the start of each running frame.
    /// </summary>
    public Vector3 Center_of_Mass_Break;
    /// <summary>
    /// Scales the ±0.6 pedal power into motor torque; Start forces it to 20 for an object named
    /// Excavator.
    /// </summary>
    public float enginePower;
	public float power;
	public float brake;
	public float steer;
    public bool isForwardGear;
    int keypressed;
    public GameObject GasPad, BreakPad,GearPad;
    public float maxSteer = 30;
    public Sprite gearForward, gearReverse;
    /// <summary>
    /// The Inspector value is replaced in Start from the saved "steer" setting.
    /// </summary>
    public float divider = 30;
    string gearstring = "Forward";

    public Camera hcamera;
    bool front = false;
    bool back=false;
    bool apply_gas = false;
    bool apply_brakes =false;
    bool isPaused = false;
    bool animat = false;
    bool isCollisionEnable=true;
    CarController carscript;
    Vector3 v3StartRot;
  
    Vector2 v2Axis;
    float fStartAngle;
    bool flag = false;
    Vector2 lastMousePosition;
    public float totalRotation;
    bool reachedMaxRotation = false;
    bool isMouseUp = false;
    int platform;
    RaycastHit hitt;
    public int i = 0;
    RaycastHit hit;
    RaycastHit hit2;
    Ray ray;
    bool isGameOver;
    WheelHit whit;
    public bool isFourWheelDrive;
    public bool isGameStart;
    private bool EngineStart = true;
    public AudioClip sound_carIdle;
    public AudioSource carIdle_audio;
    public AudioClip crashsound;
    float timeToCollide;
    public bool soundPlay = true, soundStopFlag = true;
    Texture2D handleTexture;
    RaycastHit hitinside;
    bool StartTheCar = false;
    public AudioClip Carignition;
    public GameObject StartTheCarText;
    public GameObject hornButton;
    public AudioClip hornSound;
    public float Brake;
    string previousCollider=string.Empty;
    bool iscollided = false;
    bool touchDown = false;
    public float forceStrength;
    /// <summary>
    /// Pad placement here decides where Update's raycasts will find the pads.
    /// </summary>
    void Start () {
        if (transform.name == "Excavator")
        {
            enginePower = 20;
        }
        isGameStart = true;
        // Interpolation smooths the rendered body between physics steps.
        gameObject.rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        iscollided = false;
        // Set again every frame in Update, because braking moves the center of mass.
        gameObject.rigidbody.centerOfMass = Center_of_Mass;
        isForwardGear =true;
        apply_gas =false;
        apply_brakes = false;
         // Stored as an int and compared in Update against RuntimePlatform values cast the same
         // way.
         platform = (int)Application.platform;
        carscript = (CarController)transform.GetComponent("CarController");
        flag = false;
        // Each pad is anchored to the right screen edge: its world position goes to screen space,
        // x becomes Screen.width minus an offset from Utils.getX, and the point goes back to world
        // space, so the pad keeps its screen height and its depth from the camera.
        Vector3 screenPoint = this.hcamera.WorldToScreenPoint(GasPad.transform.position);
        screenPoint.x = Screen.width - Utils.getX(70);
        Vector3 worldPosition = this.hcamera.ScreenToWorldPoint(screenPoint);
        GasPad.transform.position = worldPosition;

         screenPoint = this.hcamera.WorldToScreenPoint(BreakPad.transform.position);
        screenPoint.x = Screen.width - Utils.getX(180);
        worldPosition = this.hcamera.ScreenToWorldPoint(screenPoint);
        BreakPad.transform.position = worldPosition;

        screenPoint = this.hcamera.WorldToScreenPoint(GearPad.transform.position);
        screenPoint.x = Screen.width- Utils.getX(80);
        worldPosition = this.hcamera.ScreenToWorldPoint(screenPoint);
        GearPad.transform.position = worldPosition;
        
        // A higher saved value gives a smaller divider: the default 15 gives 270 / 15 = 18, and 30
        // would give 9.
        divider = (270f/PlayerPrefs.GetInt("steer",15));
        // Any saved value other than 1, including no saved value, for which GetInt returns 0,
        // leaves two-wheel drive.
        isFourWheelDrive = PlayerPrefs.GetInt("fourwheeldrive") == 1;
        sound_carIdle =(AudioClip) Resources.Load("Sounds/Car Idle", typeof(AudioClip));
        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
        // The idle sound gets its own AudioSource added at runtime; the horn plays through the
        // object's existing audio component.
        carIdle_audio = gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 0.6f;
        carIdle_audio.loop = true;
        // The loop starts after a 2-second delay; Update's pitch changes then act as the engine
        // note.
        carIdle_audio.PlayDelayed(2);
        // The engine is started: the horn sounds from now on, by mouse and by touch.
        EngineStart = false;
        StartTheCar = true;

    }
    /// <summary>
    /// SoundPlayOneTime and SoundStop set soundPlay and soundStopFlag in opposite ways; SoundStop
    /// also stops the idle loop.
    /// </summary>
    public void SoundPlayOneTime()
    {
        soundPlay = false;
        soundStopFlag = true;
    }
    public void SoundStop()
    {
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;
    }
    /// <summary>
    /// Sets only this object's isGameStart; Update checks the static GameDialogs.isGameStart.
    /// </summary>
    public void isGameStarted(bool started)
    {
        isGameStart = started;
    }
    /// <summary>
    /// Shows the forward gear sprite on GearPad; isForwardGear is left as it is.
    /// </summary>
    public void Default()
    {
       
            GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
            
    }
    void Update () {

        if (Input.GetKeyDown(KeyCode.Escape))
        {
         
        }

        // Input and wheel updates happen only while the game has started and is neither paused nor
        // over; otherwise the colliders keep their last torques.
        if (!GameDialogs.isGamePause && !GameDialogs.isGameOver && GameDialogs.isGameStart)
        {

            // The first touch's ray replaces the mouse ray when a finger is down; each branch
            // below casts its own rays again.
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
            // Restoring the center of mass and pad tilt every frame means the brake-time center of
            // mass and the 30-degree pressed tilt last only while a pad is active.
            rigidbody.centerOfMass = Center_of_Mass;
            GasPad.transform.localRotation = Quaternion.Euler(0, 0, 0);
            BreakPad.transform.localRotation = Quaternion.Euler(0, 0, 0);
            // power and brake start from zero each frame and are set again only by the apply flags
            // below.
            power = 0;
            brake = 0;
            int i = 0;
            Touch touch;
            int nbTouches = Input.touchCount;
            // On iPhone and Android, lifting all fingers releases both pedals.
            if (nbTouches == 0)
            {
                if (platform == (int)RuntimePlatform.IPhonePlayer || platform == (int)RuntimePlatform.Android)
                { //mobile touch
                    power = 0;
                    brake = 0;
                    apply_brakes = false;
                    apply_gas = false;
                }
            }
            touchDown = false;

            // The mouse path runs only in the OSX and Windows editors; every other platform uses
            // the touch path below.
            if (platform == (int)RuntimePlatform.OSXEditor || platform == (int)RuntimePlatform.WindowsEditor)
            {
                ray = hcamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // Gas responds on every held frame, so it sets touchDown each frame; brake and
                    // gear respond only on the press frame, so one click toggles the gear once.
                    if (Input.GetMouseButton(0))
                    {
                        // GetMouseButton is true on every held frame, so the horn starts a new
                        // one-shot each frame the button stays on it.
                        if (hit.collider.gameObject == this.hornButton && !EngineStart)
                        {
                            audio.PlayOneShot(hornSound);
                        }
                        if (hit.collider.gameObject == this.GasPad)
                        {
                            Debug.Log(hit.collider.gameObject.name);
                            apply_gas = true;
                            apply_brakes = false;
                            touchDown = true;
                        }
                    }
                    // The brake stays latched after the press until a release over a pad or a gas
                    // press clears it.
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (hit.collider.gameObject == this.BreakPad)
                        {
                            Debug.Log(hit.collider.gameObject.name);
                            apply_brakes = true;
                            apply_gas = false;
                        }
                        if (hit.collider.gameObject == this.GearPad)
                        {
                            Debug.Log(hit.collider.gameObject.name);
                            if (isForwardGear)
                            {
                                hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
                            }
                            else
                            {
                                hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
                            }
                            isForwardGear = !isForwardGear;

                        }
                    }
                    // A release clears both pedals only if the pointer is still over GasPad or
                    // BreakPad; releasing elsewhere leaves the flags set.
                    if (Input.GetMouseButtonUp(0))
                    {
                        if (Physics.Raycast(ray, out hit))
                        {
                            if (hit.collider.gameObject == this.GasPad || hit.collider.gameObject == this.BreakPad)
                            {
                                power = 0;
                                brake = 0;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                        }
                    }
                }
                // While gas is held the pitch climbs 0.01 per frame until it passes 1.4, so from
                // 1.0 it takes about 41 frames to top out near 1.41.
                if (touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                    }
                }
                else if (!touchDown)
                {
                    // Once released, the pitch falls 0.02 per frame toward 1; from 1.41 that takes
                    // about 21 frames and ends near 0.99.
                    if (carIdle_audio.pitch > 1f)
                    {

                        carIdle_audio.pitch -= 0.02f;
                    }
                    else if (carIdle_audio.pitch < 0f)
                    {
                        carIdle_audio.pitch = 0f;
                    }
                    
                }
               
            }
            else
            {
                bool isGas = false;
                // First pass: each touch's Began phase acts like a mouse press on a pad and its
                // Ended phase like a release; isGameOver, set through SetGameOverWithCrash, stops
                // the loop.
                for (; i < nbTouches; ++i)
                {
                    if (isGameOver)
                    {
                        break;
                    }
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (touch.phase == TouchPhase.Began)
                        {

                            // With touch the horn plays once per touch start, gated on
                            // StartTheCar, which Start sets.
                            if (hit.collider.gameObject == this.hornButton && this.StartTheCar)
                            {
                                audio.PlayOneShot(hornSound);
                            }

                            if (hit.collider.gameObject == this.GasPad)
                            {
                                apply_gas = true;
                                apply_brakes = false;
                                touchDown = true;
                            }
                            if (hit.collider.gameObject == this.BreakPad)
                            {
                                apply_brakes = true;
                                apply_gas = false;
                            }
                            if (hit.collider.gameObject == this.GearPad)
                            {
                              
                                     if (isForwardGear)
                                    {
                                        hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
                                    }
                                    else
                                    {
                                        hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
                                    }
                                    isForwardGear = !isForwardGear;
                              
                            }
                        }
                        if (touch.phase == TouchPhase.Ended)
                        {
                            if (hit.collider.gameObject == this.GasPad || hit.collider.gameObject == this.BreakPad)
                            {
                                power = 0;
                                brake = 0;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                        }
                    }
                }
                // The second pass recomputes touchDown from scratch: it is true if any current
                // touch, in any phase, lies over GasPad, so a finger resting on the pad keeps the
                // gas on across frames.
                touchDown = false;
                i = 0;
                for (; i < nbTouches; ++i)
                {
                    if (isGameOver)
                    {
                        break;
                    }
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {

                        if (hit.collider.gameObject == this.GasPad)
                        {
                            touchDown = true;
                            break;
                        }
                    }
                }
                // Both cases need the idle source playing, which starts 2 seconds after Start.
                // Held gas raises the pitch and reasserts apply_gas while the pitch is at most
                // 1.4; released gas lowers it 0.02 per frame and drops the gas only while the
                // pitch is at least 1.
                if (carIdle_audio.isPlaying && touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                        apply_gas = true;
                        apply_brakes = false;
                    }
                }
                else if (carIdle_audio.isPlaying && !touchDown)
                {
                    
                    if (carIdle_audio.pitch >= 1f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                        power = 0;
                        brake = 0;
                        apply_gas = false;
                    }

                }
                
            }
            // Gas wins over brake when both flags are set; the gear picks the sign, 0.6 forward
            // and -0.6 in reverse, before scaling.
            if (apply_gas)
            {
                GasPad.transform.localRotation = Quaternion.Euler(30, 0, 0);
                if (isForwardGear)
                {
                    power = 0.6f;
                }
                else
                {
                    power = -0.6f;
                }
                
            }
            else if (apply_brakes)
            {
                this.BreakPad.transform.localRotation = Quaternion.Euler(30, 0, 0);
                // Braking swaps in the brake center of mass and a brake torque of 5% of the body's
                // mass, e.g. a mass of 1000 gives 50.
                gameObject.rigidbody.centerOfMass = this.Center_of_Mass_Break;
                brake = rigidbody.mass * 0.05f;
            }


            // With enginePower 20, as set for Excavator, motor torque becomes 12 forward or -12 in
            // reverse; with no pedal it stays 0.
            power = power * enginePower;
            // Only wheels 0 and 1 steer, and the steer value is copied unchanged in degrees.
            GetCollider(0).steerAngle = steer;
            GetCollider(1).steerAngle = steer;
            // While braking, drive torque is cut on all four wheels.
            if (brake > 0)
            {

                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
                GetCollider(0).motorTorque = 0;
                GetCollider(1).motorTorque = 0;
                GetCollider(2).motorTorque = 0;
                GetCollider(3).motorTorque = 0;
              

            }

            else
            {
                // Without braking, brake torque is cleared and wheels 2 and 3 get power; wheels 0
                // and 1 get it too only in four-wheel drive.
                GetCollider(0).brakeTorque = 0;
                GetCollider(1).brakeTorque = 0;
                GetCollider(2).brakeTorque = 0;
                GetCollider(3).brakeTorque = 0;
                GetCollider(2).motorTorque = power;
                GetCollider(3).motorTorque = power;
                if (isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }
             

            }
            // With the "steering" setting at 0 the disks follow the colliders' steer angle;
            // otherwise they follow device tilt, e.g. an x acceleration of 0.5 turns them 10
            // degrees.
            if (PlayerPrefs.GetInt("steering") == 0)
            {
                this.frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
                this.frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
            }
            else
            {
                this.frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
                this.frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
            }
            // rpm times 6 gives degrees per second (360 / 60), so at 100 rpm a tyre turns 600
            // degrees per second, scaled here by the frame time.
            tyre[0].Rotate((GetCollider(0).rpm * 6) * Time.deltaTime, 0, 0);
            tyre[1].Rotate((GetCollider(1).rpm * 6) * Time.deltaTime, 0, 0);
            tyre[2].Rotate((GetCollider(2).rpm * 6) * Time.deltaTime, 0, 0);
            tyre[3].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);

            // Sets isCollisionEnable back to true once half a second has passed since
            // timeToCollide, which Start records at load.
            if ((Time.timeSinceLevelLoad - timeToCollide > 0.5f) && !isCollisionEnable)
            {
                isCollisionEnable = true;

            }


        }
     }
    /// <summary>
    /// Stops only the idle loop; the horn's one-shots are not touched.
    /// </summary>
    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }
    /// <summary>
    /// The WheelCollider is looked up on each call; wheels needs at least four entries, each with a
    /// WheelCollider, or the lookups for indexes 0 to 3 throw.
    /// </summary>
    WheelCollider GetCollider(int n)
    {
        return this.wheels[n].gameObject.GetComponent<WheelCollider>();

    }

    /// <summary>
    /// Clears the pedals and clamps all four wheels with a brake torque of 90% of the body's mass,
    /// e.g. 900 for a mass of 1000, with no drive. Pause(false) does the same, and Update replaces
    /// these torques on its next running frame.
    /// </summary>
    public void Pause(bool val)
    {
        isPaused = val;
        power = 0;
        brake = 0;
        apply_brakes = false;
        apply_gas = false;
        GetCollider(0).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(1).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(2).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(3).brakeTorque = rigidbody.mass * 0.9f;
        GetCollider(0).motorTorque = 0;
        GetCollider(1).motorTorque = 0;
        GetCollider(2).motorTorque = 0;
        GetCollider(3).motorTorque = 0;
       
    }
    /// <summary>
    /// Only sets the flag read by the two touch loops in Update.
    /// </summary>
    void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;
    }
   
    void OnCollisionEnter(Collision collision)
    {
       
    }  

    void OnCollisionStay(Collision collision)
    {
    }


    /// <summary>
    /// These three helpers look only at the first touch and report whether it is in the Began,
    /// Moved or Ended phase; with no touches they return false.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            { return true; }
        }
        return false;
    }

    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Moved)
            { return true; }
        }
        return false;
    }

    bool isTouchEnded()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            { return true; }
        }
        return false;
    }

}
