/*
 * Keeps one audio object alive across scene loads, and a later copy destroys itself in Awake.
 * While the loaded scene index is 0 or 1, it follows the uiCam-tagged object at full volume; any
 * higher index destroys it.
 */
using UnityEngine;

public class Forever : MonoBehaviour {

    private AudioSource audioSrc;

    public static Forever instance;
    Transform mySelf;
	void Awake () {
       
        if (instance)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(transform.gameObject);
        }
	}
    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
        mySelf = transform;
    }
	// Update is called once per frame
	void Update () {
        if (Application.loadedLevel > 1)
        {
            Destroy(gameObject);
        }
        else
        {
            mySelf.position = GameObject.FindWithTag("uiCam").transform.position;
            audioSrc.volume = 1;
        }
	}
}
