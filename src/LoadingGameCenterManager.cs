/*
 * Has only an empty Start, so it does nothing at runtime.
 */
using UnityEngine;

public class LoadingGameCenterManager : MonoBehaviour
{
	private void Start()
	{
	}
}
