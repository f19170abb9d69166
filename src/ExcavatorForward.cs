/*
 * Runs a dig-and-load sequence by casting a 7-unit ray forward from 0.9 units above the
 * excavator's origin every frame and reacting to what it hits. The isDigg flag orders the steps:
 * sand or bricks can be dug only while it is false, and a dumper can be loaded only while it is
 * true. Each reaction plays an animation, freezes the body and starts AnimationStop, which waits
 * out the animation and awards 10 points. After loading or a bricks dig, AnimationStop hands
 * control from the excavator's CarController and Rotation to the truck's, and Rotation.stopsteer
 * is cleared during the throw and set again at that hand-off.
 */
using UnityEngine;
using System.Collections;

public class ExcavatorForward : MonoBehaviour {

    Transform mySelf;
    RaycastHit hit;
    public bool isDigg;
    public CarController carControllerExc;
    public CarController carControllerTruck;
    public Rotation rotExc;
    public Rotation rotTruck;
    public GameObject[] sand;
    SmoothFollow smoothFollow;
    SmoothLookAt smoothLookAt;
    bool isExcTruckFill;
    public Transform parkingTruck;
    public Transform excFollowObject;
    public UILabel score;
    public GameObject upCamera;
    bool isMoveBack;
    public Transform moveBackLevel4;
    public GameObject arrowExcavator;
    public GameDialogs gameDialogs;
    void Start () {

        mySelf = transform;
        isDigg = false;
        isExcTruckFill = false;
        isMoveBack = false;
        // The main camera must carry SmoothFollow, and with arrowExcavator set, an object tagged
        // excavatorArrow must carry SmoothLookAt.
        smoothFollow = GameObject.FindWithTag("MainCamera").GetComponent<SmoothFollow>();
        if (arrowExcavator)
        {
            smoothLookAt = GameObject.FindWithTag("excavatorArrow").GetComponent<SmoothLookAt>();
        }
	}
	
	// Update is called once per frame
	void Update () {
        if (isMoveBack)
        {
            // Backs up at 1 unit per second for the 3 seconds until FalseBool runs, about 3 units
            // in all.
            mySelf.position -= mySelf.forward * Time.deltaTime;
        }
        if (isExcTruckFill)
        {
            // Turns the follow target 0.3 degrees per frame once loading starts.
            excFollowObject.Rotate(0, 0.3f, 0);
        }
        score.text = "Score:" + PlayerPrefs.GetInt("Score").ToString();
        Vector3 forward = mySelf.TransformDirection(Vector3.forward)*3;
       
        // The drawn debug ray is 3 units long, while the cast reaches 7.
        Debug.DrawRay(mySelf.position+ (mySelf.up * 0.9f), forward, Color.red);
        if (Physics.Raycast(mySelf.position + (mySelf.up * 0.9f), forward, out hit, 7))
        {
            if (hit.collider.tag == "sand" && !isDigg)
            {
                Debug.Log("Sand");
                mySelf.animation.Play("Digg");
                StartCoroutine(AnimationStop(1, mySelf.animation["Digg"].length+0.5f));
                mySelf.rigidbody.isKinematic = true;
                isDigg = true;
            }
            if (hit.collider.tag == "dumper" && isDigg)
            {
                mySelf.animation.Play("Throw");
                Rotation.stopsteer = false;
                // Turns to the dumper's heading, keeping its own tilt.
                mySelf.rotation = Quaternion.Euler(mySelf.rotation.eulerAngles.x, hit.collider.transform.rotation.eulerAngles.y, hit.collider.transform.rotation.eulerAngles.z);
                isExcTruckFill = true;
                if (upCamera)
                {
                    upCamera.SetActive(true);
                }
                else
                {
                    // Without an up camera the loading plays in slow motion. WaitForSeconds counts
                    // scaled time, so a wait of 3 seconds takes 15 real seconds, until step 2
                    // restores a time scale of 1.
                    Time.timeScale = 0.2f;
                }
                StartCoroutine(AnimationStop(2, mySelf.animation["Throw"].length +1.5f));
                mySelf.rigidbody.isKinematic = true;
                isDigg = false;
            }
            if (hit.collider.tag=="bricks" && !isDigg)
            {
                mySelf.animation.Play("Digg");
                StartCoroutine(AnimationStop(3, mySelf.animation["Digg"].length+0.5f));
                mySelf.rigidbody.isKinematic = true;
                isDigg = true;
            }
            // Matches PFinal by name rather than tag, and sets isDigg so the award happens only
            // once.
            if (hit.collider.name == "PFinal" && !isDigg)
            {
                PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 10);
                mySelf.rigidbody.isKinematic = true;
                gameDialogs.show_Pass(true);
                isDigg = true;
            }
        }
	}

    /// <summary>
    /// The step: 1 sand dug, 2 dumped into truck, 3 bricks dug; step - 1 indexes sand.
    /// </summary>
    IEnumerator AnimationStop(int step,float t)
    {
        if (step == 1)
        {
            yield return new WaitForSeconds(t);
            mySelf.rigidbody.isKinematic = false;
            // Shows sand[0], the load that step 2 later hides.
            sand[step-1].SetActive(true);
            if (arrowExcavator)
            {
                smoothLookAt.ChangeTarget();
            }
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 10);
        }
        else if (step == 2)
        {
            yield return new WaitForSeconds(t);
            Rotation.stopsteer = true;
            carControllerExc.enabled = false;
            rotExc.enabled = false;
            carControllerTruck.gameObject.rigidbody.isKinematic = false;
            carControllerTruck.enabled = true;
            rotTruck.enabled = true;
            mySelf.animation.Play("BackCome");
            // Hides the first sand load and shows the second.
            sand[0].SetActive(false);
            sand[step - 1].SetActive(true);
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 10);
            Time.timeScale = 1;
            smoothFollow.ChangeCameraFollow();

            if (upCamera)
            {
                yield return new WaitForSeconds(t+2f);
                upCamera.SetActive(false);
            }
        }
        else if (step == 3)
        {
            yield return new WaitForSeconds(t);
            isMoveBack = true;
            // FalseBool ends the backing up after 3 seconds.
            Invoke("FalseBool", 3f);
            mySelf.rigidbody.isKinematic = false;
            sand[step - 1].SetActive(false);
            carControllerExc.enabled = false;
            rotExc.enabled = false;
            carControllerTruck.gameObject.rigidbody.isKinematic = false;
            carControllerTruck.enabled = true;
            rotTruck.enabled = true;
            // Scene index 10 switches on the up camera instead of moving the follow camera.
            if (Application.loadedLevel != 10)
            {
                smoothFollow.ChangeCameraFollow();
            }
            else
            {
                upCamera.SetActive(true);
            }
             PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 10);
        }

    }
    void FalseBool()
    {
        isMoveBack = false;
    }
}
