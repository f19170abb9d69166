/*
 * Each frame, places this object over the target's X and Z at its own height.
 */
using UnityEngine;

public class UperCamera:MonoBehaviour
{
	public Transform target;
	public Transform mySelf;
	
	void Start()
	{
		mySelf=this.transform;
	}
	
	void Update()
	{
		mySelf.position = new Vector3(target.position.x,mySelf.position.y,target.position.z);
	}
}
