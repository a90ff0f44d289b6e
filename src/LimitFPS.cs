/*
 * Sets the target frame rate once: 30 on single-core devices at most 640 pixels wide, otherwise
 * 60.
 */
using UnityEngine;

public class LimitFPS : MonoBehaviour 
{
	void Awake () 
	{
        if (SystemInfo.processorCount == 1 && Screen.width <= 640)
        {
            Application.targetFrameRate = 30;
        }
        else
        {
            Application.targetFrameRate = 60;   
        }
	}
}
