using UnityEngine;

/// <summary>
/// Turns the arrow, easing, to look at its target. ChangeTarget moves it on to the next target.
/// </summary>
public class SmoothLookAt : MonoBehaviour {

    public Transform target;
    public Transform nextTarget;
    public float damping = 6;

    void Update () {
        Quaternion look = Quaternion.LookRotation(target.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, look, damping * Time.deltaTime);
    }

    public void ChangeTarget()
    {
        target = nextTarget;
    }
}
