/*
 * Works one end of a jump between two sibling triggers under one parent, a Start pad and an End
 * pad, chosen by state. When the Player enters, it broadcasts a horizontal forward vector. It then
 * raises the start or end events, carrying the direction sign and speeds or the pad's position,
 * and plays that end's animation and particles. It then disables its own collider. Reset is
 * subscribed to GameManager.OnResetCharacter while the component is enabled. It rewinds the
 * animations and re-enables the collider, so the pad can fire again.
 */
using UnityEngine;
using System.Collections;

public class ZJumpingPad : MonoBehaviour
{
	public static event System.Action< int > OnZJumpStartState; 
	public static event System.Action< int > OnZJumpEndState; 
	public static event System.Action< float, float, bool > OnZPadJumpStart;
	public static event System.Action< Vector3 > OnZPadJumpEnd;
	public static event System.Action< Vector3 > CurrentForwardVector;

	public enum State
	{
		Start,
		End
	}

	public State state = State.Start;

	public enum MovingDirection
	{
		Forward = 1,
		Backward = -1
	}

	public MovingDirection movingDirection;

	public bool reverseDirection = false;
	public float jumpingPadVSpeed;
	public float jumpingPadHSpeed;
	public AudioClip sfx;
	public GameObject mushroomFx;
	public GameObject bigLeafFX;
	private Animation _zJumpPadMushroomAnimation;
	private Animation[] _bigLeafAnimation;
	private Transform _zJumpEnd;
	private Vector3 _forwardVector;
	private ParticleSystem _mushroomParticleFX;
	private ParticleSystem _bigLeafParticleFX;

	private void Awake ()
	{
		// Both states cache the end trigger, the mushroom animation and every leaf animation,
		// though each state uses only part of them.
		_zJumpEnd = transform.parent.FindChild ("ZJumpingPad_EndTrigger").transform;
		_zJumpPadMushroomAnimation = transform.parent.FindChild ("_Mushroom").gameObject.GetComponentInChildren<Animation> ();
		_bigLeafAnimation = transform.parent.FindChild ("_Leafs").GetComponentsInChildren<Animation>();

		// End pads keep a fixed Vector3.right forward vector. Start pads recompute theirs on every
		// entry.
		if(state == State.End)
		{
			_forwardVector = Vector3.right;
		}
	}

	private void OnEnable()
	{
		GameManager.OnResetCharacter += Reset;
	}
	
	private void OnDisable()
	{
		GameManager.OnResetCharacter -= Reset;
	}

	private void Start()
	{
		if(state == State.Start)
		{
			// Each pad spawns only its own state's effect. The clone is parented under the
			// matching sibling and placed at its animation or trigger transform.
			GameObject mushroomFXClone = Instantiate(mushroomFx) as GameObject ;
			Transform mushroomGameObjectTransform = transform.parent.FindChild("_Mushroom");
			Transform mushroomAnimationTransform = mushroomGameObjectTransform.gameObject.GetComponentInChildren<Animation>().transform;
			
			mushroomFXClone.transform.parent = mushroomGameObjectTransform; 
			mushroomFXClone.transform.rotation = mushroomAnimationTransform.rotation;
			mushroomFXClone.transform.position = mushroomAnimationTransform.position;			
			
			_mushroomParticleFX = mushroomFXClone.GetComponentInChildren<ParticleSystem>();
		}
		else if(state == State.End)
		{
			GameObject bigLeafFXClone = Instantiate(bigLeafFX) as GameObject ;
			Transform bigLeafGameObjectParent = transform.parent.FindChild("_Leafs");
			
			bigLeafFXClone.transform.parent = bigLeafGameObjectParent;
			bigLeafFXClone.transform.rotation = transform.parent.FindChild("ZJumpingPad_EndTrigger").rotation;
			bigLeafFXClone.transform.position = transform.parent.FindChild("ZJumpingPad_EndTrigger").position;
			
			_bigLeafParticleFX = bigLeafFXClone.GetComponentInChildren<ParticleSystem>();
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.tag =="Player")
		{
			if(state == State.Start)
			{
				// This aims from the player toward the end trigger, flattened to the ground plane.
				// For example, an end at (10,2,5) and a player at (0,1,0) give (10,0,5).
				_forwardVector = _zJumpEnd.position - col.transform.position;
				_forwardVector = new Vector3(_forwardVector.x, 0, _forwardVector.z);
			}

			// Raised for both states, ahead of the state-specific events.
			if(CurrentForwardVector != null)
				CurrentForwardVector(_forwardVector);

			if(state == State.Start)
			{
				// Casting the enum yields +1 for Forward and -1 for Backward.
				if(OnZJumpStartState != null) OnZJumpStartState((int)movingDirection);
				if(OnZPadJumpStart != null) OnZPadJumpStart(jumpingPadVSpeed, jumpingPadHSpeed, reverseDirection);

				PlayStartAnimations();
				PlayMushroomFX();
			}
			else if(state == State.End)
			{
				if(OnZJumpEndState != null) OnZJumpEndState((int)movingDirection);
				if(OnZPadJumpEnd != null) OnZPadJumpEnd(transform.position);

				PlayEndAnimations();
				PlayBigLeafFX();
			}

			// The pad stays inert after one entry until Reset turns the collider back on.
			collider.enabled = false;
		}
	}

	private void PlayStartAnimations()
	{
		_zJumpPadMushroomAnimation.Play("ZPadTopScale");
		UnitySingleton<AudioManager>.Instance.PlaySFX(sfx, SoundType.SFX, 1f, 1f, true);
	}

	private void PlayMushroomFX()
	{
		_mushroomParticleFX.Play();
	}

	private void PlayBigLeafFX()
	{
		_bigLeafParticleFX.Play();
	}

	private void PlayEndAnimations()
	{
		// The coroutine is started by name, so it must match the PlayLeafAnimation method below.
		StartCoroutine("PlayLeafAnimation");
	}

	private IEnumerator PlayLeafAnimation()
	{
		for (int i = 0; i != _bigLeafAnimation.Length; ++i)
		{  
			_bigLeafAnimation[i].Play("BigLeaf");
			// Leaves start 0.05 s apart. With three leaves, the last starts about 0.1 s after the
			// first.
			yield return new WaitForSeconds(0.05f);
		}
	}

	private void Reset()
	{
		// Enabling the state, setting time 0 and sampling applies the clip's first frame.
		// Disabling it afterwards stops it from playing on.
		_zJumpPadMushroomAnimation["ZPadTopScale"].enabled = true;
		_zJumpPadMushroomAnimation["ZPadTopScale"].time = 0;
		_zJumpPadMushroomAnimation.Sample();
		_zJumpPadMushroomAnimation["ZPadTopScale"].enabled = false;

		for (int i = 0; i != _bigLeafAnimation.Length; ++i)
		{  
			_bigLeafAnimation[i]["BigLeaf"].enabled = true;
			_bigLeafAnimation[i]["BigLeaf"].time = 0;
			_bigLeafAnimation[i].Sample();
			_bigLeafAnimation[i]["BigLeaf"].enabled = false;
		}

		// This re-arms the trigger that OnTriggerEnter disabled.
		collider.enabled = true;
	}
}
