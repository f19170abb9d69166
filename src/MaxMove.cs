/*
 * Moves this object toward target before the round starts, and starts the round when its forward
 * ray, cast 0.5 units above it, reaches a collider tagged maxTarget within 4 units.
 */
using UnityEngine;

public class MaxMove:MonoBehaviour
{
	public Transform target;
	public float speed;

	private Transform mySelf;
	private RaycastHit hit;

	public Transform[] hideAll;

	public CarController carControllerExcavator;
	public Rotation rotExcavator;

	void Start()
	{
		mySelf=this.transform;
	}
	
	void Update()
	{
		if(!GameDialogs.isGamePause&&!GameDialogs.isGameOver&&!GameDialogs.isGameStart)
		{
			// Lerping by speed times deltaTime covers that fraction of the remaining gap each
			// frame, so it slows near the target: speed 2 at 60 fps closes about 3% per frame.
			mySelf.position=Vector3.Lerp(this.mySelf.position,this.target.position,this.speed*Time.deltaTime);
			Vector3 fwd=this.mySelf.TransformDirection(Vector3.forward);
			Debug.DrawRay(mySelf.position+this.mySelf.up*0.5f,fwd,Color.red);
			if(Physics.Raycast(mySelf.position+this.mySelf.up*0.5f,fwd,out this.hit,4)&&hit.collider.tag=="maxTarget")
			{
				foreach(Transform trs in hideAll)
				{GameObjectActDis(trs);}

				GameDialogs.isGameStart=true;
				
				carControllerExcavator.enabled = true;
				rotExcavator.enabled = true;
				Rotation.stopsteer=true;
			}
		}
	}
	
	private void GameObjectActDis(Transform gobj)
	{
		if(gobj.gameObject.activeSelf){gobj.gameObject.SetActive(false);}
		else{gobj.gameObject.SetActive(true);}
	}
}
