/*
 * Launches the player from the last jumping pad. On player contact it may reverse the player's
 * direction, gives PlayerMotor this pad's speeds and calls PadJump, starts PlayerState's final
 * jump, plays the mushroom animation, raises OnFinalJump and plays the sound.
 */
using UnityEngine;

public class EndOfLevelJumpingPad : MonoBehaviour {

    public static event System.Action OnFinalJump;
    public bool reverseDirection;
    public float jumpingPadVSpeed;
    public float jumpingPadHSpeed;
    public AudioClip sfx;

    private PlayerMotor _playerMotor;
    private PlayerState _playerState;   
    private MushroomAnimation _mushroomAnimation;

    private void Awake()
    {
        _mushroomAnimation = GetComponent<MushroomAnimation>();
    }

    private void Start()
    {
        // Player components are looked up once; a player created after Start is not found.
        GameObject _playerObj = GameObject.FindGameObjectWithTag("Player");
        if (_playerObj)
        {
            _playerMotor = _playerObj.GetComponent<PlayerMotor>();
            _playerState = _playerObj.GetComponent<PlayerState>();
        }
    }

    private void OnTriggerEnter (Collider col)
    {
        // There is no one-shot flag, so every entry by the player repeats the whole launch.
        if (col.tag == "Player")
        {
            if (reverseDirection)
            {
                _playerMotor.ReverseDirection();
            }
            // Both speeds are written to the motor before PadJump is called.
            _playerMotor.jumpingPadVSpeed = jumpingPadVSpeed;
            _playerMotor.jumpingPadHSpeed = jumpingPadHSpeed;
            _playerMotor.PadJump();
            _playerState.FinalJump();
            _mushroomAnimation.PlayMushroomAnimation();
            if (OnFinalJump != null)
            {
                OnFinalJump();
            }
            UnitySingleton<AudioManager>.Instance.PlaySFX(sfx, SoundType.SFX, 1f, 1f, true);
        }
    }
}
