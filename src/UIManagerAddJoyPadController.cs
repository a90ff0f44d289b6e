/*
 * Adds UIGamepadManager to this object only in the "MainMenu" scene, then removes this component
 * itself and leaves the object in place.
 */
using UnityEngine;

public class UIManagerAddJoyPadController : MonoBehaviour
{
    void Awake()
    {
        if (Application.loadedLevelName=="MainMenu")
        {
            gameObject.AddComponent<UIGamepadManager>();
        }

        Destroy(this);
    }
}
