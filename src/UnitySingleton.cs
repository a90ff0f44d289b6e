/*
 * Lazily returns one shared T: the cached instance, else the first active T in the scene, else a
 * new GameObject with T added.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : MonoBehaviour {

	// Global Manager Script class
	private static T _instance;

	public static T Instance{
		get{
			if(_instance == null){
				_instance = (T)FindObjectOfType(typeof(T));
				if(_instance == null){
					GameObject obj = new GameObject();
					obj.name = typeof(T) + "Container";
					_instance = (T)obj.AddComponent(typeof(T));
				}
			}
			return _instance;
		}
	}
}
