/*
 * On player death, shakes this object's local position along x in sine cycles whose amplitude
 * shrinks after each full cycle.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour
{
	Transform _transform;

	void OnEnable()
	{
		DeathTrigger.OnPlayerIsDead += Dead;
	}

	void OnDisable()
	{
		DeathTrigger.OnPlayerIsDead -= Dead;
	}

	void Start()
	{
		_transform = transform;
	}

	void Dead()
	{
		StartCoroutine(Shake(2f));
	}

	public IEnumerator Shake(float shakeDistance = 5f, int numOfShakes = 6, float decreasePercentage = 0.5f, float speed = 50f) //the higher the shake distance, the more it shakes
	{
		float hitTime = Time.time;
		
		while (numOfShakes > 0)
		{
			float timer = (Time.time - hitTime) * speed;
			_transform.localPosition = Vector3.left * (Mathf.Sin(timer) * shakeDistance);
			
			// A cycle ends once the phase passes 2π, about 0.13 s at speed 50. Dead's call gives
			// six cycles, with amplitudes 2, 1, 0.5 and so on down to 0.0625.
			if (timer > Mathf.PI * 2)
			{
				hitTime = Time.time;
				shakeDistance *= decreasePercentage;
				numOfShakes--;
			}
			
			yield return null;
		}		
	}
}
