/*
 * Runs once in Awake. It reparents the object under the first UIPanel found on its current parent
 * or below it, zeroes the chosen local axes, then removes this component so nothing repeats.
 */
using UnityEngine;

public class ParentToPanel : MonoBehaviour
{
	
		public bool zeroX;
		public bool zeroY;
		public bool zeroZ;
	
		// Use this for initialization
		private void Awake ()
		{
				Transform trans = transform.parent.GetComponentInChildren<UIPanel> ().transform;
				transform.parent = trans;
		
				Vector3 position = transform.localPosition;
		
				if (zeroX) {
						position.x = 0;
				}
		
				if (zeroY) {
						position.y = 0;
				}
		
				if (zeroZ) {
						position.z = 0;
				}
		
				transform.localPosition = position;
		
				Destroy (this);
		}
}
