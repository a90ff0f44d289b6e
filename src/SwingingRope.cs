using UnityEngine;
using System.Collections;

public class SwingingRope : MonoBehaviour {

	///-------------------------   ROPE SETTINGS   --------------------------------

	/// GLOBAL SETTINGS -------------------------------|	
	public RopeStyle ropeStyle;
	public enum RopeStyle {
		RealMesh,
		FakeMesh,
	}

	/// MAIN SETTINGS ---------------------------------|	
	public float swingSpeed = 4f; // speed of the Rope 
	public float swingAngle = 40f; // Angle of the Rope
	public int ropeLength = 10; // lenght of the rope
	public float ropeResolution = 1f; // resolution of the rope
	public int colliderForEveryN = 1; // This determine the number of collider of our rope
	public int radialSegment = 6; // number of segments around the rope mesh
	public float ropeRadius = 0.25f; // radius of the rope
	public float ropeEndRadius; // radius of the rope end
	public int collisionStartAt; // This determine where the collision will start based on our rope lenght
	public float smoothing = 1f; // how much the rope will be smooth

	/// -----------------------------************---------------------------------------

	/// RANDOM SETTING ---------------------------------|	
	// the higher this value the smoother the animation
	public AnimationCurve ropeSmoothing;	
	// how smooth the rope will be
	public float smoothingMult = 1f;		
	// Enable or disable Collision
	public bool collision = true;			
	/// -----------------------------************---------------------------------------

	/// MESH SETTING ---------------------------------|	
	// the material that we will use for our rope
	public Material material;
	public bool useLightProbes;

	public bool drawLines;
	public bool showLength;
	public bool showCollisionStart;
	public bool showZAxis;

	/// -----------------------------************---------------------------------------	


	/// DETAIL SETTINGS FOR THE ROPE -------------------------------|	

	// ROPE DETAILS SETTINGS  -------------------|	
	public bool addRopeDetails = true;						// Enable or  disable rope Details
	public GameObject ropeDetail;							// Holder Object that will carry our ropeDetail among the script
	public int ropeDetailsCount;							// How many details of this rope  will be in the scene
	public bool randomRotation = true;						// random rotation equals to true will make a random rotation for every detail	
	public float scaleRandomness;							// chance for the detail to have a random scale
	public float positionRandomness;						// chance for the details to have a random position based on the ropeResolution
	public int seed;										// seed that will be used for the randomness if the seed it's equal
	public GameObject ropeEnd;								// Holder Object that will carry the rope end
	// ------------------------------------************------------------------------------

	/// -----------------------------************---------------------------------------	


	/// INTERNAL GENERATION CODE -------------------------------|	
	// Setting the time
	public float timeOffset {
		get {
			timeOffsetTmp = Mathf.Clamp (timeOffsetTmp, -1f, 1f);
			return timeOffsetTmp;
		}
		set {
			timeOffsetTmp = value;
		}
	}
	/// -----------------------------************---------------------------------------

	/// LOCAL VARIABLE -------------------------------|	
	private int _realRopeLength;											// real rope length that will be used for our container
	private Transform[] _ropeComponentTransform;							// Setting the array for our transform
	private Transform[] _boxColliderTransform;								// Setting the array for our boxCollider
	private GameObject _ropeGrandParent;										// grand parent for our rope that will containt our ropeComponents and our Colliders
	private GameObject _boxColliderGroup;									// Box collider group
	private int _arrayLength;												// Lenght of our array
	private int _colStartPart;												// Construction of our colliderObject
	public float cosValue;													// Cos Value
	private Vector3[] _segmentPos;											// setting the Vector3 for the mesh construction
	private int _segments;													// segments of our mesh
	private GameObject _ropeMesh;											// mesh of the rope object
	private TubeRenderer _tubeRenderer;										// rope tube
	private LineRenderer _lineRenderer;										// fake rope
	private bool _canSwing;													// Checking if the rope can swing
	private float _timeOffset;												// Time Offset
	private float _startTime;												// Starting Time
	private Vector3 _startUpRotation;										// Original Rotation of the sling
	private Transform _transform;											// Transform SwingingRope
	[HideInInspector]
	public float timeOffsetTmp;												// Temporary timeOffset
	private bool _hitThePlayer;												// check if the player hit the rope
	private int _ropePartId;	   											// save the rope part that player is in contact
	private float _relaxMultiplier = 1f;									// relax Multiplier
	private float _decayRate = 1f;											// decay Rate
	private float[] _baseRopeComponentMult;									// Internal Ropecomponent Multiplier
	private CheckDistance _checkDistance;									// Check Distance script
	/// -----------------------------************---------------------------------------	

	void Awake(){
		if(transform.parent != null && transform.parent.FindChild ("_CheckDistance")){
			_checkDistance = transform.parent.FindChild ("_CheckDistance").gameObject.GetComponent<CheckDistance> ();
		}

		_realRopeLength = ropeLength + (int)(1f / ropeResolution);
		_segments = (int)(ropeResolution * _realRopeLength);
		_arrayLength = (int)(_realRopeLength * ropeResolution);
		_startUpRotation = transform.eulerAngles;
		_transform = transform;
		_timeOffset = timeOffset * Mathf.PI;
		_ropeComponentTransform = new Transform[_arrayLength];
		_boxColliderTransform = new Transform[_arrayLength];
		_baseRopeComponentMult = new float[_arrayLength];
		_ropeGrandParent = new GameObject("RopeGrandParent");
		_ropeGrandParent.transform.position = transform.position;
		_ropeGrandParent.transform.parent = transform.parent;
		
		_boxColliderGroup = new GameObject("BoxColliderGroupObject");
		_boxColliderGroup.transform.position = _transform.transform.position;
		_boxColliderGroup.transform.parent = _ropeGrandParent.transform;
		_transform.parent = _ropeGrandParent.transform;
		
		CreateRopeComponentTransforms();
		CreateBoxColliderObjects ();
		CreateRopeDetailsObjects ();
		CreateRopeEndObject ();
		EvaluateCurve();
		
		if(ropeStyle == RopeStyle.RealMesh){
			Build_3D_RopeMesh ();
		}else if(ropeStyle == RopeStyle.FakeMesh){
			Build_2D_RopeMesh ();
		}
	}

	void OnEnable(){
		PlayerMotor.OnJumpFromSwingingRope += ExitFromTheRope;
		GameManager.OnResetCharacter += Reset;

		if(_checkDistance) {
			_checkDistance.OnPlayerTrigger += OnStartSwing;
		}
	}

	void OnDisable(){
		PlayerMotor.OnJumpFromSwingingRope -= ExitFromTheRope;
		GameManager.OnResetCharacter -= Reset;

		if(_checkDistance) {
			_checkDistance.OnPlayerTrigger -= OnStartSwing;
		}
	}

	void OnDrawGizmos(){
		if(Debug.isDebugBuild){
			if(showLength){ShowLength ();}
			if(showCollisionStart){ShowCollisionStart ();}
			if(showZAxis){ShowZAxis ();}
		}
	}

	// Use this for initialization
	void Start () {

		if (collisionStartAt >= _segments) {
			Debug.Break ();
			Debug.LogError ("Please Enter a Valid Number for collisionStartAt!!!");
		}

		if (ropeDetailsCount > ropeLength * ropeResolution) {
			Debug.Break ();
			Debug.LogError ("Please Enter a Valid Number for ropeDetailsCount!!!");
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (_canSwing) {
			CosTime ();
			BasicSwinging ();
			RopeComponentsTransform ();
			BoxColliderObjectsTransform ();
			if(ropeStyle == RopeStyle.RealMesh){
				RealRopeUpdate ();
			}else{
				SegmentPosition_2D ();
			}
		}

		if (drawLines) {
			DrawLines ();
		}
	}

	/// Create The transform for the rope
	void CreateRopeComponentTransforms(){
		for(int i = 0; i < _arrayLength; i++){
			_ropeComponentTransform[i] = new GameObject("ropeTransform_" + i.ToString()).transform;
			if(i == 0){
				_ropeComponentTransform[i].parent = transform;
				_ropeComponentTransform[i].localPosition = Vector3.zero;
			}else{
				_ropeComponentTransform[i].parent = _ropeComponentTransform[i - 1];
				_ropeComponentTransform[i].localPosition = _ropeComponentTransform[i].up * -(1f / ropeResolution);
			}
			_ropeComponentTransform[i].localRotation = Quaternion.Euler (Vector3.zero);

		}
	}
	
	/// Evaluate the animation curve
	void EvaluateCurve(){
		float[] ropeComMult = new float[_arrayLength];
		for(int i = 0; i < _arrayLength; i++){
			ropeComMult[i] = ropeSmoothing.Evaluate((float)i / _arrayLength) * (smoothingMult / ropeLength);
			_baseRopeComponentMult[i] = swingAngle / swingSpeed * ropeComMult[i] * smoothing / ropeResolution;

		}
	}

	/// Create the collider using the componentId
	void CreateBoxColliderObjects(){
		for(int i = collisionStartAt; i < _arrayLength - (1 + colliderForEveryN); i += colliderForEveryN){
			if(collision){
				_boxColliderTransform[i] = new GameObject("boxColliderObject_" + i.ToString()).transform;
				_boxColliderTransform[i].tag = "Rope";
				_boxColliderTransform[i].gameObject.layer = LayerMask.NameToLayer("Rope");
				_boxColliderTransform[i] = _boxColliderTransform[i].transform;
				_boxColliderTransform[i].parent = _boxColliderGroup.transform;
				_boxColliderTransform[i].position = _ropeComponentTransform[i].position;
				_boxColliderTransform[i].rotation = _ropeComponentTransform[i].rotation;

				BoxCollider boxCollider = _boxColliderTransform[i].gameObject.AddComponent<BoxCollider>();
				boxCollider.size = new Vector3(ropeRadius * 4,(1f / ropeResolution) * (colliderForEveryN), 4f);
				boxCollider.center = new Vector3(ropeRadius, -((1f / ropeResolution) * (colliderForEveryN) / 2f));
				boxCollider.isTrigger = true;
				
				CreateTrigger (i);
			}
		}
	}

	/// Create the RopeTrigger
	void CreateTrigger(int ropeComponentId){
		RopePartTrigger ropeTrigger = _boxColliderTransform[ropeComponentId].gameObject.AddComponent<RopePartTrigger>();
		ropeTrigger.id = ropeComponentId;
		ropeTrigger.lastRopePart = _ropeComponentTransform[_arrayLength - 1];
		ropeTrigger.swingingRope = this;
	}

	/// Create our rope Details
	void CreateRopeDetailsObjects(){
		if (addRopeDetails && ropeDetailsCount != 0 && ropeDetailsCount < _segments) {
			int[] ropeIdDecal = new int[ropeDetailsCount];
			for(int i = 0; i < ropeDetailsCount; i++){
				int ropeSlot = _segments / ropeDetailsCount;
				Random.seed = seed;
				ropeIdDecal[i] = Random.Range(i * ropeSlot, (i + 1) * ropeSlot);
				Random.seed = Random.Range(i, ropeDetailsCount);
				Vector3 pos =  _ropeComponentTransform[ropeIdDecal[i]].position;
				Quaternion rotation = Quaternion.Euler (Vector3.zero);
				float randScale = Random.Range(1f - scaleRandomness, 1f);
				Vector3 scale = new Vector3(randScale, 1f, randScale);
				if(randomRotation){
					rotation = Quaternion.Euler(new Vector3(Random.Range(50f,90f), Random.Range(0f,280f) * ropeIdDecal[i], Random.Range(300f,330f)));
				}
				GameObject detailHolder = (GameObject)Instantiate(ropeDetail, pos, rotation); 
				detailHolder.transform.localScale = scale;
				detailHolder.transform.parent = _ropeComponentTransform[ropeIdDecal[i]];
				detailHolder.transform.localPosition -= _ropeComponentTransform[ropeIdDecal[i]].up * (Random.Range(1f - positionRandomness, 1f));
				SetDetails(detailHolder);
			}
		}
	}
	
	/// Create the rope End
	void CreateRopeEndObject(){
		if (addRopeDetails) {
			int lastId = _ropeComponentTransform.Length;
			GameObject endObject = (GameObject)Instantiate(ropeEnd, _ropeComponentTransform[lastId - 1].position, Quaternion.identity);
			endObject.transform.parent = _ropeComponentTransform[lastId -1];
			SetDetails(endObject);
		}

	}
	/// Setup the details and the rope end
	void SetDetails(GameObject go){
		MeshRenderer meshComponent = go.GetComponentInChildren<MeshRenderer> ();
		meshComponent.receiveShadows = false;
		if (useLightProbes) {
			meshComponent.useLightProbes = true;
		}
	}

	/// Build the 3D rope mesh
	void Build_3D_RopeMesh(){
		_segmentPos = new Vector3[_segments];
		_ropeMesh = new GameObject (gameObject.name + "_Mesh");
		_ropeMesh.transform.parent = _ropeGrandParent.transform;
		_tubeRenderer = _ropeMesh.AddComponent<TubeRenderer>();
		_tubeRenderer.tubeVertex = new TubeVertex[_segments];
		_tubeRenderer.crossSegments = radialSegment;
		_tubeRenderer.material = material;
		_tubeRenderer.useLightProbes = useLightProbes;
		RealRopeUpdate ();
	}
	
	/// Build the 2D rope mesh
	void Build_2D_RopeMesh(){
		_lineRenderer = gameObject.AddComponent<LineRenderer>();
		_lineRenderer.SetVertexCount(_arrayLength);
		_lineRenderer.material = material;
		_lineRenderer.SetWidth (ropeRadius * 2, ropeEndRadius * 2);
		_lineRenderer.useLightProbes = useLightProbes;
		_lineRenderer.castShadows = false;
		_lineRenderer.receiveShadows = false;
		SegmentPosition_2D ();
	}

	/// Simple rope rotation
	void BasicSwinging(){
		_transform.eulerAngles = new Vector3 (0f, _startUpRotation.y, _decayRate * swingAngle * Mathf.Sin((Time.time - _startTime) * swingSpeed + _timeOffset));
	}

	/// Rotate The rope components
	void RopeComponentsTransform () {
		for(int i = 0; i < _ropeComponentTransform.Length; i++){
			if (_hitThePlayer && i <= _ropePartId) {
				float newZ = Mathf.MoveTowardsAngle (_ropeComponentTransform [i].localEulerAngles.z, 0f, Time.deltaTime * 15f);
				_ropeComponentTransform[i].localEulerAngles = new Vector3(0f, 0f, newZ);		
			} else {
				_ropeComponentTransform[i].localEulerAngles = new Vector3(0f,0f,_baseRopeComponentMult[i] * cosValue * _relaxMultiplier);		
			}
		}
	}

	/// Setting the rope segment position
	void SegmentPosition_2D () {
		for(int i = 0; i < _segments;i ++){
			_lineRenderer.SetPosition(i, _ropeComponentTransform[i].position);
		}
	}

	/// Set the segment position depending on the _ropeComponent
	void SegmentPosition_3D(){
		for(int i = 0; i < _segments; i++){
			_segmentPos[i] = _ropeComponentTransform[i].position;
		}
	}

	/// Apply the cos time to our angle
	void CosTime(){
		cosValue = -Mathf.Cos((Time.time - _startTime) * swingSpeed + _timeOffset);
	}

	/// Get the boxCollider and setup the rotation
	void BoxColliderObjectsTransform(){
		if(collision){
			for(int i = collisionStartAt; i < _arrayLength - (1 + colliderForEveryN); i += colliderForEveryN){
				_boxColliderTransform[i].position = _ropeComponentTransform[i].position;
				_boxColliderTransform[i].rotation = _ropeComponentTransform[i].rotation;
			}
		}
	}

	// Generate our segments for the mesh creator
	void RealRopeUpdate(){
		SegmentPosition_3D ();
		_tubeRenderer.SetPoints(_segmentPos, ropeRadius);
	}
	IEnumerator EditRelaxMultiplier() {
		_relaxMultiplier = 0;
		while(_relaxMultiplier < 1){
			_relaxMultiplier = Mathf.MoveTowards(_relaxMultiplier, 1f, Time.deltaTime * 2f);
			yield return null;
		}
		_relaxMultiplier = 1;
	}

	// Setting our bool with a parameter
	public void EnterThePlayer (bool hitThePlayer, int ropePArtId) {
		_hitThePlayer = hitThePlayer;
		_ropePartId = ropePArtId;

		if(OnPlayerReachTheRope != null) {
			OnPlayerReachTheRope();
		}
	}

	#region Events

	public event System.Action OnPlayerReachTheRope;

	#endregion

	// Function that start or stop the rope to swing and enable or disable the trigger
	void OnStartSwing (bool _startSwing) {
		_canSwing = _startSwing;
		_startTime = Time.time;
	
			for (int i = collisionStartAt; i < _arrayLength - (1 + colliderForEveryN); i += colliderForEveryN) {
				if (collision) {
					_boxColliderTransform [i].collider.enabled =  _canSwing;
				}
			}

	}

	void ExitFromTheRope (GameObject _rope){
		if (_rope == gameObject) {
			_hitThePlayer = false;

			for (int i = collisionStartAt; i < _arrayLength - (1 + colliderForEveryN); i += colliderForEveryN) {
				_boxColliderTransform [i].GetComponent<BoxCollider> ().enabled = false;
			}
			
			StartCoroutine(EditRelaxMultiplier());
		}
	}

	void Reset () {
		_hitThePlayer = false;
		_canSwing = false;
	}

	void DrawLines(){
		for(int i = 0; i < _ropeComponentTransform.Length; i++){
			Debug.DrawLine(_ropeComponentTransform[i].position, (_ropeComponentTransform[i].position - (_ropeComponentTransform[i].up / ropeResolution)));
		}
	}

	#region Debug Gizmos
	void ShowLength () {
		Vector3 dis = -transform.up * ropeLength;
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere (transform.position, ropeRadius);
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere (transform.position + dis, ropeRadius);
		Gizmos.DrawLine (transform.position, transform.position + dis);
	}

	void ShowCollisionStart () {
		Gizmos.color = Color.yellow;
		Gizmos.DrawWireSphere (transform.position - (transform.up * collisionStartAt), ropeRadius);
	}

	void ShowZAxis () {
		// Setup
		float length = 2f;
		float triangleLength = 1f;
		float triangleHeight = 0.5f;

		// Start Drawing
		Gizmos.color = Color.blue;
		Gizmos.DrawLine (transform.position, transform.position + (transform.right * length));

		DrawGizmoTriangle (transform.position + (transform.right * length), triangleLength, triangleHeight);
	}

	void DrawGizmoTriangle (Vector3 end, float length, float height) {
		Vector3 topPoint = end + (transform.up * height / 2);
		Vector3 bottomPoint = end - (transform.up * height / 2);
		Vector3 rightPoint = end + (transform.right * length);
		
		Gizmos.DrawLine (topPoint, rightPoint);
		Gizmos.DrawLine (bottomPoint, rightPoint);
		Gizmos.DrawLine (topPoint, bottomPoint);
	}

	#endregion
}
