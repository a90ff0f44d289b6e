/*
 * Shows or hides an on-screen control when PlayerInput reports a joystick connecting or
 * disconnecting. With activator Disable, the control hides when a joystick connects and shows when
 * it disconnects. Enable does the reverse. The control is hidden either by deactivating its
 * children or by switching off its renderer.
 */
using UnityEngine;

public class VirtualButtonOnOff : MonoBehaviour
{

    public enum OnJoystickConnected 
    {
        Disable,
        Enable
    }

    public OnJoystickConnected activator;

    void OnEnable()
    {
        PlayerInput.OnConnectedJoystick += JoystickConnected;
    }

    void OnDisable()
    {
        PlayerInput.OnConnectedJoystick -= JoystickConnected;
    }

    public void JoystickConnected(bool connected)
    {
        if (activator==OnJoystickConnected.Disable)
        {
            if (connected) DisableChildren(false);
            else DisableChildren(true); 
           
        }

        if (activator == OnJoystickConnected.Enable)
        {
            if (connected)  DisableChildren(true);
            else DisableChildren(false); 
            
        }
    }

    /// <summary>
    /// state true shows and false hides. With children, the object's own renderer is switched only
    /// if it has a MeshRenderer, and each child is activated or deactivated. With no children, only
    /// the renderer is switched.
    /// </summary>
    private void DisableChildren(bool state)
    {
        int childCount = transform.childCount;
        Transform[] children = GetChildExtension.GetChildsByName(transform);

        if (childCount > 0)
        {
            if (gameObject.GetComponent<MeshRenderer>())
            {
                gameObject.renderer.enabled = state;
            }

            // Walks the array from GetChildsByName using transform.childCount as the bound.
            for (int i = 0; i < childCount; i++)
            {
                children[i].gameObject.SetActive(state);
            }
        }
        else if (childCount == 0)
        {
            gameObject.renderer.enabled = state;
        }
    }

}
