/*
 * Lets a designer pick a gizmo colour from a fixed enum and turns it into a Unity Color, mixing
 * some shades from the built-in colours.
 */
using UnityEngine;

public class GizmoColor : MonoBehaviour {
	
	public enum DrawColor {
		red = 0, yellow = 1, blue = 2, 
		green = 3, cyan = 4, magenta = 5,
		orange = 6, black = 7, lightBlue = 8, 
		lightGreen = 9, pink = 10
	}
	
	public DrawColor color;
	public float onDrawOpacity = 0.45f;
	public float onSelectedOpacity = 0.75f;
	
	public Color FindColor (
		DrawColor selectedColor
	) {
		switch (selectedColor) {
		case DrawColor.red:
			return Color.red;
		case DrawColor.yellow:
			return Color.yellow;
		case DrawColor.blue:
			return Color.blue;
		case DrawColor.green:
			return Color.green;
		case DrawColor.cyan:
			return Color.cyan;
		case DrawColor.magenta:
			return Color.magenta;
		case DrawColor.orange:
			// Mixed shades are per-channel averages: red (1,0,0,1) plus yellow (1,1,0,1) over two
			// gives orange (1,0.5,0,1).
			return (Color.red + Color.yellow) / 2;
		case DrawColor.black:
			return Color.black;
		case DrawColor.lightBlue:
			return (Color.white + Color.blue) / 2;  
		case DrawColor.lightGreen:
			return (Color.green + Color.white) / 2;
		case DrawColor.pink:
			return (Color.red + Color.white) / 2;
		// Any integer cast to DrawColor outside the listed values falls back to white.
		default:
			return Color.white;
		}
	}
}
