/*
 * Scales coordinates laid out for an 800 by 480 screen to the current screen size; getX gives the
 * same result as percX and getY the same as percY.
 */
using UnityEngine;

public class Utils
{
	public static float getX(float valX)
	{
		float tempScreenWidth = 800.0f;
		
		// For example, 400 becomes 50 percent, giving 960 on a 1920-pixel-wide screen.
		float valInPerc = valX / tempScreenWidth * 100.0f;
		
		return ( valInPerc / 100.0f ) * Screen.width;
	}
	
	public static float getY(float valY)
	{
		float tempScreenHeight = 480.0f;
		
		float valInPerc = valY / tempScreenHeight * 100.0f;
		
		return ( valInPerc / 100.0f ) * Screen.height;
	}
	
	
	public bool isBackKeyPressed()
	{
		// GetKeyDown is true only on the frame Escape goes down.
		if (Input.GetKeyDown(KeyCode.Escape))
			return true;
		
		return false;
	}
	
	public static float percX(float valX)
	{
		float tempScreenWidth = 800.0f;
		
		float valInPerc = valX / tempScreenWidth * 100.0f;
		
		return ( valInPerc / 100.0f ) * Screen.width;
	}
	
	public static float percY(float valY)
	{
		float tempScreenHeight = 480.0f;
		
		float valInPerc = valY / tempScreenHeight * 100.0f;
		
		return ( valInPerc / 100.0f ) * Screen.height;
	}
}
