/*
 * Spawns one copy of the assigned effect group when this object wakes.
 */
using UnityEngine;

public class EndOfLevelFxInstantiater : MonoBehaviour 
{
	public	GameObject	_fxGroup;

	private void Awake()
	{
		Instantiate(_fxGroup);
	}
}
