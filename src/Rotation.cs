using UnityEngine;

/// <summary>
/// Steers the vehicle it sits on while enabled and stopsteer is true: by dragging the on-screen
/// steering wheel, or by tilting the device when PlayerPrefs "steering" is not 0.
/// </summary>
public class Rotation : MonoBehaviour {

    public static bool stopsteer;
    public Transform steeringWheel;
    CarController car;
    int platform;
    bool isHeld;
    float lastAngle;
    float wheelAngle;

    void Start () {
        car = GetComponent<CarController>();
        platform = (int)Application.platform;
        isHeld = false;
    }

    void Update () {
        if (!stopsteer)
        {
            return;
        }
        if (PlayerPrefs.GetInt("steering") != 0)
        {
            car.steer = Input.acceleration.x * 20;
            return;
        }
        // The mouse in the editor, each touch on phones, as CarController reads its pads.
        bool editor = platform == (int)RuntimePlatform.OSXEditor || platform == (int)RuntimePlatform.WindowsEditor;
        for (int i = 0; i < (editor ? 1 : Input.touchCount); i++)
        {
            Vector3 point = editor ? Input.mousePosition : (Vector3)Input.GetTouch(i).position;
            bool began = editor ? Input.GetMouseButtonDown(0) : Input.GetTouch(i).phase == TouchPhase.Began;
            bool ended = editor ? Input.GetMouseButtonUp(0) : Input.GetTouch(i).phase == TouchPhase.Ended;
            RaycastHit hit;
            if (began && Physics.Raycast(car.hcamera.ScreenPointToRay(point), out hit) && hit.collider.transform == steeringWheel)
            {
                isHeld = true;
                lastAngle = PointerAngle(point);
            }
            else if (isHeld && ended)
            {
                isHeld = false;
                wheelAngle = 0;
            }
            else if (isHeld)
            {
                // The angle swept around the wheel's centre turns it, counter-clockwise positive.
                float angle = PointerAngle(point);
                wheelAngle = Mathf.Clamp(wheelAngle + Mathf.DeltaAngle(lastAngle, angle), -270, 270);
                lastAngle = angle;
            }
        }
        steeringWheel.localRotation = Quaternion.Euler(0, 0, wheelAngle);
        // Turning the wheel clockwise steers right.
        car.steer = Mathf.Clamp(-wheelAngle / car.divider, -car.maxSteer, car.maxSteer);
    }

    float PointerAngle(Vector3 point)
    {
        Vector3 centre = car.hcamera.WorldToScreenPoint(steeringWheel.position);
        return Mathf.Atan2(point.y - centre.y, point.x - centre.x) * Mathf.Rad2Deg;
    }
}
