/*
 * Converts fixed screen anchors (the center, the edge midpoints and the corners) into world
 * positions through the camera tagged GuiCamera. Each screen point uses zDepth as its distance
 * from that camera. Each getter searches for the camera by tag, and reading zDepth searches again,
 * so an object with that tag and a Camera must exist whenever a property is read.
 */
using UnityEngine;

public class ScreenPlacement : MonoBehaviour
{

    //Read-only Getters
    public static Camera guiCamera
    {
        get
        {
            return GameObject.FindGameObjectWithTag("GuiCamera").camera;
        }
    }

    //register a default z-depth as the z distance between guiCamera and the world origin plane. GUI items will follow this depth layer
    public static float zDepth
    {
        get
        {
            // Negating the camera's z gives a positive distance: a camera at z = -10 gives zDepth
            // 10, a point 10 units in front of it.
            return -(guiCamera.transform.position.z);
        }
    }

    //returns the screen center as a world position
    public static Vector3 center
    {
        get
        {
            // Screen.width / 2 is integer division, so a width of 1025 gives pixel 512.
            Vector3 screenPosition = new Vector3(Screen.width / 2, Screen.height / 2, zDepth);
            return guiCamera.ScreenToWorldPoint(screenPosition);
        }
    }

    //returns a screen position as a world position
    public static Vector3 bottomCenter
    {
        get
        {
            // Screen y 0 is the bottom edge, because screen coordinates start at the bottom-left.
            Vector3 screenPosition = new Vector3(Screen.width / 2, 0, zDepth);
            return guiCamera.ScreenToWorldPoint(screenPosition);
        }
    }

    public static Vector3 topCenter
    {
        get
        {
            Vector3 screenPosition = new Vector3(Screen.width / 2, Screen.height, zDepth);
            return guiCamera.ScreenToWorldPoint(screenPosition);
        }
    }

    public static Vector3 leftCenter
    {
        get
        {
            Vector3 screenPosition = new Vector3(0, Screen.height / 2, zDepth);
            return guiCamera.ScreenToWorldPoint(screenPosition);
        }
    }

    public static Vector3 rightCenter
    {
        get
        {
            // Screen.width is one past the last pixel column, so this point sits on the right edge
            // itself.
            Vector3 screenPosition = new Vector3(Screen.width, Screen.height / 2, zDepth);
            return guiCamera.ScreenToWorldPoint(screenPosition);
        }
    }

    public static Vector3 bottomLeft
    {
        get
        {
            Vector3 screenPosition = new Vector3(0, 0, zDepth);
            return guiCamera.ScreenToWorldPoint(screenPosition);
        }
    }

    public static Vector3 bottomRight
    {
        get
        {
            Vector3 screenPosition = new Vector3(Screen.width, 0, zDepth);
            return guiCamera.ScreenToWorldPoint(screenPosition);
        }
    }

    public static Vector3 topLeft
    {
        get
        {
            Vector3 screenPosition = new Vector3(0, Screen.height, zDepth);
            return guiCamera.ScreenToWorldPoint(screenPosition);
        }
    }

    public static Vector3 topRight
    {
        get
        {
            Vector3 screenPosition = new Vector3(Screen.width, Screen.height, zDepth);
            return guiCamera.ScreenToWorldPoint(screenPosition);
        }
    }
}
