using UnityEngine;

public class DumperDetection : MonoBehaviour {

    Transform mySelf;
    RaycastHit hit;
    public GameObject parkingEnd;
    public GameDialogs gameDialogs;
    bool isTrue;
    void Start () {
        isTrue = false;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider col)
    {
        // isTrue makes the score award and pass dialog happen only on the first entry.
        if (col.collider.gameObject == this.parkingEnd && !isTrue)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 10);
            gameDialogs.show_Pass(true);
            // Kinematic freezes the truck once it is parked.
            this.rigidbody.isKinematic = true;
            isTrue = true;
        }
    }
}
