/// <summary>
/// Passes joystick connect and disconnect notices from the intro to the base class's
/// JoystickConnected while this object is enabled.
/// </summary>
public class IntroVirtualButtonOnOff : VirtualButtonOnOff
{
	private void OnEnable ()
	{
		IntroManager.OnConnectedJoystick += Connected;
	}

	private void OnDisable ()
	{
		IntroManager.OnConnectedJoystick -= Connected;
	}

	private void Connected (bool connected)
	{
		JoystickConnected(connected);
	}
}
