/*
 * Level select: unlocks the first OpenLevels entries and loads the scene named after whichever
 * collider is clicked.
 */
using UnityEngine;

public class Levels:MonoBehaviour
{
	public Camera cam;
	public GameObject loading;
	public GameObject levels1;
	public GameObject level2;
	public GameObject back;
	public AudioSource audioSrc;
	public AudioClip ac;
	public BoxCollider[] levels;
	private int opens;
	private RaycastHit hit;
	private Ray ray;
	void Start()
	{
	opens=PlayerPrefs.GetInt("OpenLevels");
		// PlayerPrefs returns 0 when unset, so at least one entry is opened.
		if(opens==0)
		{
			opens=1;
		}
		else
		{
			opens=PlayerPrefs.GetInt("OpenLevels");
		}
		Debug.Log("opens "+opens);
		for(int i=0;i<levels.Length;i++)
		{
			// With opens at 3, the colliders at indexes 0 to 2 become clickable and their UISprite
			// is disabled.
			if(i<opens)
			{
				levels[i].enabled=true;
				levels[i].GetComponent<UISprite>().enabled=false;
			}
		}
	}
	
	void Update()
	{
		ray = cam.ScreenPointToRay(Input.mousePosition);
		// Fires every frame the button is held; the hit collider's name is used as a scene name,
		// except for one named Back.
		if (Input.GetMouseButton(0) && Physics.Raycast(ray, out hit)&&hit.collider!=null&&hit.collider.name!="Back")
		{
			audioSrc.PlayOneShot(ac);
			GameObjectActDis(loading);
			GameObjectActDis(level2);
			GameObjectActDis(levels1);
			GameObjectActDis(back);
			Application.LoadLevel(hit.collider.name);
		}
	}
	private void GameObjectActDis(GameObject gobj)
	{
		if(gobj.activeSelf){gobj.SetActive(false);}
		else{gobj.SetActive(true);}
	}
}
