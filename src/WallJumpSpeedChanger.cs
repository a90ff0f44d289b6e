/*
 * Overrides the player's wall-jump speeds while it passes through this trigger. Awake fills
 * wallJumpVSpeed and wallJumpHSpeed from the Up or Down default pair when useDefaults is set.
 * Start finds the player's motor. OnTriggerEnter copies both speeds onto that motor, and they stay
 * there until another changer overwrites them.
 */
using UnityEngine;

public class WallJumpSpeedChanger : MonoBehaviour
{
    public enum Direction
    {
        Up,
        Down
    }
    public Direction direction=Direction.Up;
    public float wallJumpVSpeed;
    public float wallJumpHSpeed;

    private PlayerMotor _playerMotor;

    public bool useDefaults = true;
    public float wallJumpVSpeedUpDefault = 8;
    public float wallJumpHSpeedUpDefault = 20;
    public float wallJumpVSpeedDownDefault = -1;
    public float wallJumpHSpeedDownDefault = 20;

    /// <summary>
    /// Awake runs before Start, so the speeds are settled before any trigger can fire. With
    /// useDefaults on, any speeds set in the Inspector are replaced. For example, Down gives 0 - 1
    /// = -1 vertical and 20 horizontal.
    /// </summary>
    private void Awake()
    {
        if (useDefaults)
        {
            switch (direction)
            {
                case Direction.Up:
                    wallJumpVSpeed = wallJumpVSpeedUpDefault;
                    wallJumpHSpeed = wallJumpHSpeedUpDefault;
                    break;
                case Direction.Down:
                    wallJumpVSpeed = wallJumpVSpeedDownDefault;
                    wallJumpHSpeed = wallJumpHSpeedDownDefault;
                    break;
            }
        }
    }

    // Use this for initialization
    private void Start()
    {
        var playerGameObject = GameObject.FindGameObjectWithTag("Player");
        // _playerMotor is assigned only if a Player-tagged object exists when Start runs.
        if (playerGameObject)
        {
            _playerMotor = playerGameObject.GetComponent<PlayerMotor>();
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            _playerMotor.wallJumpVSpeed = wallJumpVSpeed;
            _playerMotor.wallJumpHSpeed = wallJumpHSpeed;
        }
    }
}
