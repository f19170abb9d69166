using UnityEngine;

/// <summary>
/// Eases the camera toward a place behind and above its target and looks at the target.
/// ChangeCameraFollow turns it to the other vehicle.
/// </summary>
public class SmoothFollow : MonoBehaviour {

    public Transform target;
    public Transform otherTarget;
    public float distance = 10;
    public float height = 5;
    public float damping = 3;

    void Update () {
        Vector3 wanted = target.position - target.forward * distance + Vector3.up * height;
        transform.position = Vector3.Lerp(transform.position, wanted, damping * Time.deltaTime);
        transform.LookAt(target);
    }

    public void ChangeCameraFollow()
    {
        Transform previous = target;
        target = otherTarget;
        otherTarget = previous;
    }
}
