/*
 * Spawns the projectile prefab at the boss's position, with the prefab's own rotation, the first
 * time a collider tagged Boss enters this trigger, then raises OnInstantiateProjectile. While the
 * component is enabled, GameManager.OnResetCharacter re-arms it through Reset.
 */
using UnityEngine;

public class Boss_2_InstantiateProjectileTrigger : MonoBehaviour
{
	public static event System.Action OnInstantiateProjectile;

	public GameObject projectile;

	bool _hasTouched;

	void OnEnable()
	{
		GameManager.OnResetCharacter += Reset;
	}

	void OnDisable()
	{
		GameManager.OnResetCharacter -= Reset;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.CompareTag("Boss") && !_hasTouched)
		{
			_hasTouched = true;

			// The boss fires from where it passes the trigger.
			Instantiate(projectile, col.transform.position, projectile.transform.rotation);

			if (OnInstantiateProjectile != null)
				OnInstantiateProjectile();
		}
	}

	void Reset()
	{
		_hasTouched = false;
	}
}
