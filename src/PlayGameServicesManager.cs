/*
 * Asks Play Game Services to sign the player in when this component awakes.
 */
using UnityEngine;

public class PlayGameServicesManager : MonoBehaviour
{
	private void Awake()
	{
		PlayGameServices.authenticate();
	}
}
