using UnityEngine;

public class CharacterSpawner : MonoBehaviour
{
	public GameObject character;

	private void Awake()
	{
		// Set position before we instantiate character.
		gameObject.transform.localPosition = Vector3.zero;

		// Spawn character
		Instantiate(character, transform.position, Quaternion.identity);
	}
}
