using UnityEngine;

public class DumperDetection : MonoBehaviour {

    Transform mySelf;
    RaycastHit hit;
    public GameObject parkingEnd;
    public GameDialogs gameDialogs;
    bool isParked;
    void Start () {
        isParked = false;	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    void OnTriggerEnter(Collider col)
    {
        // isParked makes the score award and pass dialog happen only on the first entry.
        if (col.collider.gameObject == this.parkingEnd && !isParked)
        {
            PlayerPrefs.SetInt("Score", PlayerPrefs.GetInt("Score") + 10);
            gameDialogs.show_Pass(true);
            // Kinematic freezes the truck once it is parked.
            this.rigidbody.isKinematic = true;
            isParked = true;
        }
    }
}
