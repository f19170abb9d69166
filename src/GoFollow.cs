/*
 * Each frame, tracks the target's X and Z, keeping this object's own height.
 */
using UnityEngine;

public class GoFollow:MonoBehaviour
{
	public Transform target;
	public Transform myself;
	
	void Start()
	{
		myself=this.transform;
	}
	
	void Update()
	{
		myself.position = new Vector3(target.position.x,myself.position.y,target.position.z);
	}
}
