/*
 * Saves a screenshot at three times screen size whenever P is pressed.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {

	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.P))
		{
            Application.CaptureScreenshot("F:\\New Folder\\"+Random.Range(10000,20000).ToString()+".png",3);
		}	
	}
}
