/*
 * At start, picks a skybox material by the GameManager level id, in bands below 11, 11 to 20 and
 * 21 to 30. From 31 up, the camera clears to the fog colour and the skybox is removed.
 */
using UnityEngine;

public class MainCameraSkyBox : MonoBehaviour
{
	Skybox _skybox;

	void Awake()
	{
		_skybox = (Skybox)GetComponent(typeof(Skybox));
	}
	// Use this for initialization
	void Start ()
	{
		if (GameManager.Instance.levelId < 11)
		{
			// Resources.Load returns null for a missing path, and the as cast then leaves the
			// material null.
			_skybox.material = Resources.Load("MATERIAL/Sky/Sky_World_1") as Material;
		}
		else if (GameManager.Instance.levelId >= 11 && GameManager.Instance.levelId < 21)
		{
			_skybox.material = Resources.Load("MATERIAL/Sky/Sky_World_2") as Material;
		}
		else if (GameManager.Instance.levelId >= 21 && GameManager.Instance.levelId < 31)
		{
			_skybox.material = Resources.Load("MATERIAL/Sky/Sky_World_3") as Material;
		}
		else if (GameManager.Instance.levelId >= 31)
		{
			Camera cam = (Camera)GetComponent(typeof(Camera));
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.backgroundColor = RenderSettings.fogColor;
			Destroy(_skybox);
		}
	}
}
