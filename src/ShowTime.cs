/*
 * Shows the time since this component woke as a minutes:seconds clock in a GUIText at the top
 * center, redrawn every frame.
 */
using UnityEngine;

public class ShowTime : MonoBehaviour
{

    private GUIText gui;
    private float elapsedTimeSeconds;
    private int roundedSeconds;
    private int txtSeconds;
    private int txtMinutes;
    private float levelStartTime;

    void Awake()
    {
        this.levelStartTime = Time.time;
    }

    void Update()
    {
        transform.position = new Vector3(0, 0, 0);
        gui = guiText;
        gui.pixelOffset = new Vector2(Screen.width / 2, Screen.height);
        gui.fontSize = 25;

        elapsedTimeSeconds = Time.time - levelStartTime;
        // 125.7 s floors to 125, which gives 2 minutes 5 seconds and shows "02:05". Past 99
        // minutes the minute field grows to three digits. Time.time is scaled, so the clock halts
        // when the time scale is 0.
        roundedSeconds = Mathf.FloorToInt(elapsedTimeSeconds);
        txtSeconds = roundedSeconds % 60;
        txtMinutes = roundedSeconds / 60;
        gui.text = string.Format("{0:00}:{1:00}", txtMinutes, txtSeconds);

    }
}
