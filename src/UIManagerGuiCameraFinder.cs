/*
 * Points the UIManager's first UI camera entry at the camera tagged GuiCamera, raycasting only the
 * GUI layer up to 50 units, and clears rayCamera.
 */
using UnityEngine;

public class UIManagerGuiCameraFinder : MonoBehaviour
{
    private UIManager _uiManager;

    void Awake()
    {
        _uiManager = GetComponent<UIManager>();
        Camera _guiCamera = GameObject.FindGameObjectWithTag("GuiCamera").camera;
        // Turns the layer index into a bit mask; layer 8 gives 1 << 8 = 256. uiCameras must hold
        // at least one entry.
        int mask = 1 << LayerMask.NameToLayer("GUI");
        float rayDepth = 50f;

        _uiManager.uiCameras[0].camera = _guiCamera;
        _uiManager.uiCameras[0].mask = mask;
        _uiManager.uiCameras[0].rayDepth = rayDepth;

        _uiManager.rayCamera = null;
    }

}
