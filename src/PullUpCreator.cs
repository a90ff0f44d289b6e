/*
 * At Awake, optionally spawns pullUpObject at the "_PullUpPoint" child and parents it here, then
 * removes this component, so the setup runs once per object.
 */
using UnityEngine;

public class PullUpCreator : MonoBehaviour
{
    #region PublicVariables
    public bool usePullUp, reverseDirection;
    [HideInInspector] public GameObject pullUpObject; 
    #endregion


    void Awake()
    {
        if (usePullUp)
        {
            CreatePullUpObject();
        }
        Destroy(this);
    }
    #region PrivateMethods
    private void CreatePullUpObject()
    {
        Transform _spawnPosition = transform.FindChild("_PullUpPoint").transform;
        GameObject _go = Instantiate(pullUpObject, _spawnPosition.position, Quaternion.identity) as GameObject;
        _go.transform.parent = transform;
        if (reverseDirection)
        {
            Vector3 _newRotation = _go.transform.localEulerAngles;
            // Reversing sets the local yaw to 180, which turns the spawned object around relative
            // to this parent.
            _newRotation.y = 180;
            _go.transform.localEulerAngles = _newRotation;
        }
    }
    #endregion
}
