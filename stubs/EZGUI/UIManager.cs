// Stand-in for the EZ GUI library's UIManager and SpriteText. UIManager.instance is the scene's UIManager;
// blockInput, rayCamera and uiCameras are plain state (the host delivers taps itself and may honour blockInput).
// SpriteText keeps its text and character size.
using UnityEngine;

public struct EZCameraSettings
{
	public Camera camera;
	public LayerMask mask;
	public float rayDepth;
}

public class UIManager : MonoBehaviour
{
	static UIManager s_instance;
	public bool blockInput;
	public Camera rayCamera;
	public EZCameraSettings[] uiCameras = new EZCameraSettings[1];

	public static UIManager instance
	{
		get {
			if (s_instance == null)
				s_instance = (UIManager)FindObjectOfType(typeof(UIManager));
			return s_instance;
		}
	}
}

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public float characterSize = 1f;

	public string Text { get { return text; } set { text = value; } }

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}
}
