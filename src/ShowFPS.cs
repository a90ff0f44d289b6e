/*
 * Counts frames and, about once a second, writes the average frames per second, rounded to a whole
 * number, into a GUIText at the top center.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{

	GUIText gui;
	double lastInterval;
	int frames = 0;
	float updateInterval = 1.0f;

	void  Start()
	{
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}

	void  Update()
	{
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if (timeNow > lastInterval + updateInterval) {
			transform.position = new Vector3(0, 0, 0);
			gui = guiText;
			gui.pixelOffset = new Vector2(Screen.width/2, Screen.height);
			gui.fontSize = 25;
			// 62 frames over 1.03 s give 60.2, shown as "60". realtimeSinceStartup ignores time
			// scale, so pausing does not stop the count.
			double fps = frames / (timeNow - lastInterval);
			gui.text = fps.ToString("f0");
			frames = 0;
			lastInterval = timeNow;
		}
	}
}
