using UnityEngine;

/// <summary>
/// Pre loading.
/// </summary>
public class PreLoading : MonoBehaviour
{
	// Use this for initialization
	void Start ()
  {
    Application.LoadLevel("Loading");		
	}
}
