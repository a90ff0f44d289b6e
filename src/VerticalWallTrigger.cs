using UnityEngine;

public class VerticalWallTrigger : MonoBehaviour {

	public enum TriggerDirection{Up, Down};
	[HideInInspector]
	public GameObject climbUpTrigger, climbDownTrigger;
	public TriggerDirection triggerDirection;

	// Use this for initialization
	void Start () {
		// setup
		MeshFilter[] _meshFilter = new MeshFilter[transform.parent.childCount - 1];
		int _length = _meshFilter.Length;
		Transform[] _childs = GetChildExtension.GetChildsByName (transform.parent);
		int _meshID = 0;

		// Get all the meshFilter from my parents
		for (int i = 0; i < transform.parent.childCount; i++) {
			if (_childs [i].childCount > 0) {
				_meshFilter [_meshID] = GetChildExtension.GetChildByName (_childs [i], 0).gameObject.GetComponentInChildren<MeshFilter> ();
				_meshID++;
			}
		}

		// Setting up the total size
		Vector3 _totalSize = Vector3.zero;
		for (int i = 0; i < _length; i++) {
			// Setting up the boxCollider size depending on how many wall i have
			_totalSize += _meshFilter [i].gameObject.renderer.bounds.size;
		}

		// to set  the point in the middle of the total size
		Vector3 _realStartPoint = _meshFilter [0].transform.position - (_meshFilter [0].gameObject.renderer.bounds.size / 2);
		Vector3 _endPoint = _meshFilter [_length - 1].transform.position + (_meshFilter [_length - 1].gameObject.renderer.bounds.size / 2);
		Vector3 _middlePoint = (_realStartPoint + _endPoint) / 2;
		_middlePoint.x = _meshFilter [0].transform.position.x;
		_middlePoint.z = _meshFilter [0].transform.parent.position.z;

		// Setting up the triggergameobject depending on the code editor value
		GameObject _tmpTriggerGO = triggerDirection == TriggerDirection.Up ? climbUpTrigger : climbDownTrigger;

		// Instantiate the trigger
		GameObject _climbTriggerGO = (GameObject)Instantiate (_tmpTriggerGO, _middlePoint, Quaternion.identity);
		_climbTriggerGO.transform.parent = transform.parent;

		// Resizing the boxCollider Size
		BoxCollider _triggerBoxCollider = _climbTriggerGO.GetComponent<BoxCollider> ();
		_triggerBoxCollider.size = new Vector3 (_triggerBoxCollider.size.x, _totalSize.y, _triggerBoxCollider.size.z);
	}
}
