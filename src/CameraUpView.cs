/*
 * Every frame, copies the target's x position onto this object, keeping its own y and z.
 */
using UnityEngine;

public class CameraUpView : MonoBehaviour {

    public Transform myTrans;
    public Transform target;
	void Start () {
        myTrans = transform;
	}
	
	// Update is called once per frame
	void Update () {
        myTrans.position = new Vector3(target.transform.position.x,myTrans.position.y,myTrans.position.z);
	}
}
