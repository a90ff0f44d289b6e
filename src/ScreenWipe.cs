using UnityEngine;
using System.Collections;

public class ScreenWipe : MonoBehaviour
{
	public enum ZoomType {Grow, Shrink}

	public static event System.Action OnFinishWipeAnimation;

	public static ScreenWipe use;

	private Transform _shape;
	private MeshFilter _shapeMesh;

	void Awake()
	{
		use = this;

		GameObject shape = new GameObject("WipeShape");
		shape.transform.parent = transform;
		_shapeMesh = shape.AddComponent<MeshFilter>();
		_shape = shape.transform;
		shape.SetActive(false);
	}

	// Wipes from cam1 to cam2: both cameras are on while the shape opens (Grow) or closes (Shrink)
	// over `time` seconds of game time; at the end cam1 is switched off and cam2 is left.
	public IEnumerator ShapeWipe(Camera cam1, Camera cam2, float time, ZoomType zoom, Mesh mesh, float rotateAmount, AnimationCurve curve)
	{
		cam1.gameObject.SetActive(true);
		cam2.gameObject.SetActive(true);
		_shapeMesh.mesh = mesh;
		_shape.gameObject.SetActive(true);

		float t = 0f;
		while (t < 1f)
		{
			SetShape(zoom == ZoomType.Grow ? t : 1f - t, rotateAmount, curve);
			yield return null;
			t += Time.deltaTime / time;
		}
		SetShape(zoom == ZoomType.Grow ? 1f : 0f, rotateAmount, curve);

		_shape.gameObject.SetActive(false);
		cam1.gameObject.SetActive(false);

		if (OnFinishWipeAnimation != null)
			OnFinishWipeAnimation();
	}

	// open is 0 for a closed shape and 1 for an open one; the shape turns as it opens.
	void SetShape(float open, float rotateAmount, AnimationCurve curve)
	{
		float scale = curve != null ? curve.Evaluate(open) : open;
		_shape.localScale = new Vector3(scale, scale, scale);
		_shape.localRotation = Quaternion.Euler(0, 0, rotateAmount * (1f - open));
	}
}
