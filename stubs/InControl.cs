// A stand-in for the InControl input library: the controls this game reads, fed by the host.
using System.Collections.Generic;

namespace InControl
{
	public class InputControl
	{
		bool state, last;

		public bool WasPressed => state && !last;
		public bool WasReleased => last && !state;

		public void UpdateWithState(bool pressed)
		{
			last = state;
			state = pressed;
		}
	}

	public class InputDevice
	{
		public InputControl Action1 = new InputControl(), Menu = new InputControl();
		public InputControl DPadUp = new InputControl(), DPadDown = new InputControl();
		public InputControl DPadLeft = new InputControl(), DPadRight = new InputControl();

		public bool MenuWasPressed => Menu.WasPressed;
	}

	public static class InputManager
	{
		public static List<InputDevice> Devices;
	}
}
