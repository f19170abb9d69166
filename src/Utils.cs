/*
 * Scales positions from an 800 by 480 reference layout to the current screen size.
 */
using UnityEngine;

public class Utils
{
	public Utils()
	{
	}
	
	public static float getX(float valX)
	{
		// For example, 400 on a 1280-wide screen gives 400/800*100 = 50, then 50/100*1280 = 640.
		float propx=valX/800*100;
		
		return (propx/100*Screen.width);
	}
	
	public static float getY(float valY)
	{
		float propy=valY/480*100;
		
		return (propy/100*Screen.height);
	}
	
	public bool isBackKeyPressed()
	{
		return Input.GetKeyDown(KeyCode.Escape);
	}
	
	public static float percX(float valX)
	{
		float propx=valX/800*100;
		
		return (propx/100*Screen.width);
	}
	
	public static float percY(float valY)
	{
		float propy=valY/480*100;
		
		return (propy/100*Screen.height);
	}
}
