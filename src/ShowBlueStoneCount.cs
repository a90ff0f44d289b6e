/*
 * Every frame, shows the GameManager's blue stone count in this object's GUIText near the
 * top-right corner, 50 pixels from the right edge.
 */
using UnityEngine;

public class ShowBlueStoneCount : MonoBehaviour
{

    private GUIText gui;

    void Update()
    {
        // Zeroing the position puts the GUIText anchor at the bottom-left of the screen, so
        // pixelOffset alone places the text in pixels.
        transform.position = new Vector3(0, 0, 0);
        gui = guiText;
        gui.pixelOffset = new Vector2(Screen.width - 50, Screen.height);
        gui.fontSize = 15;
        int blueStoneCount = UnitySingleton<GameManager>.Instance.blueStoneCount;
        gui.text = "" + blueStoneCount;
    }
}
