// Stand-in for Unity's GUI and input, as a text screen: each control is recorded in screen pixels
// for the `show` command; the typed commands set the pointer, the mouse button, axes and buttons.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public class GUIStyleState {
		public Color textColor = new Color(0, 0, 0, 1);
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIContent {
		public string text, tooltip;

		public GUIContent(string theText) : this(theText, string.Empty) { }
		public GUIContent(string theText, string theTooltip) { text = theText; tooltip = theTooltip; }
	}

	public static class GUI {
		public static Matrix4x4 matrix;
		public static bool enabled;
		public static int depth;
		public static string tooltip;
		internal static List<string> itsDrawn = new List<string>();
		// The open groups' corners, in layout units
		private static Stack<Vector2> itsGroups = new Stack<Vector2>();

		// Each OnGUI starts afresh
		internal static void Begin() {
			matrix = Matrix4x4.identity;
			enabled = true;
			tooltip = string.Empty;
			itsGroups.Clear();
		}

		public static void BeginGroup(Rect thePosition) { BeginGroup(thePosition, string.Empty); }
		public static void BeginGroup(Rect thePosition, string theText) { itsGroups.Push(new Vector2(corner.x + thePosition.x, corner.y + thePosition.y)); }
		public static void EndGroup() { itsGroups.Pop(); }

		public static void Label(Rect thePosition, string theText, GUIStyle theStyle) { Record("label", new GUIContent(theText), ToScreen(thePosition), theStyle); }
		public static void Label(Rect thePosition, GUIContent theContent) { Record("label", theContent, ToScreen(thePosition), null); }
		public static bool Button(Rect thePosition, string theText, GUIStyle theStyle) { return Button(thePosition, new GUIContent(theText), theStyle); }
		// A press of the mouse button over it clicks it
		public static bool Button(Rect thePosition, GUIContent theContent, GUIStyle theStyle) {
			return Over(Record("button", theContent, ToScreen(thePosition), null)) && enabled && Input.isPressed;
		}
		// The held mouse button sets the value from the pointer's x
		public static float HorizontalSlider(Rect thePosition, float theValue, float theLeft, float theRight) {
			Rect tempRect = ToScreen(thePosition);
			if (Input.isHeld && Over(tempRect)) theValue = theLeft + (theRight - theLeft) * (Input.itsPointer.x - tempRect.x) / tempRect.width;
			Record("slider", new GUIContent(theValue.ToString("0.00", CultureInfo.InvariantCulture)), tempRect, null);
			return theValue;
		}
		public static void DrawTexture(Rect thePosition, Texture theTexture) { Record("texture", new GUIContent(theTexture.name), ToScreen(thePosition), null); }

		// The innermost open group's corner
		private static Vector2 corner { get { return itsGroups.Count > 0 ? itsGroups.Peek() : Vector2.zero; } }

		// A rect in screen pixels, through the open groups and GUI.matrix
		private static Rect ToScreen(Rect thePosition) {
			Vector3 tempMin = matrix.MultiplyPoint3x4(new Vector3(corner.x + thePosition.x, corner.y + thePosition.y, 0));
			Vector3 tempMax = matrix.MultiplyPoint3x4(new Vector3(corner.x + thePosition.x + thePosition.width, corner.y + thePosition.y + thePosition.height, 0));
			return new Rect(tempMin.x, tempMin.y, tempMax.x - tempMin.x, tempMax.y - tempMin.y);
		}
		private static bool Over(Rect theRect) {
			Vector2 tempPointer = Input.itsPointer;
			return theRect.x <= tempPointer.x && tempPointer.x <= theRect.x + theRect.width && theRect.y <= tempPointer.y && tempPointer.y <= theRect.y + theRect.height;
		}
		// Draws a control on the text screen, takes its tooltip when the pointer is over it and gives its screen rect back
		private static Rect Record(string theKind, GUIContent theContent, Rect theRect, GUIStyle theStyle) {
			string tempAlpha = theKind == "label" ? " alpha " + (theStyle != null ? theStyle.normal.textColor.a : 1).ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
			itsDrawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" at {2:0},{3:0} {4:0}x{5:0}{6}", theKind, theContent.text.Replace("\n", "\\n"), theRect.x, theRect.y, theRect.width, theRect.height, tempAlpha));
			if (Over(theRect) && theContent.tooltip != string.Empty) tooltip = theContent.tooltip;
			return theRect;
		}
	}

	public static class Input {
		internal static Dictionary<string, float> itsAxes = new Dictionary<string, float>();
		internal static Dictionary<string, bool> itsButtons = new Dictionary<string, bool>();
		// In screen pixels from the top left, as the commands give it
		internal static Vector2 itsPointer;
		internal static bool isHeld, wasHeld;

		internal static bool isPressed { get { return isHeld && !wasHeld; } }
		// From the bottom left, as in Unity
		public static Vector3 mousePosition { get { return new Vector3(itsPointer.x, Screen.height - itsPointer.y, 0); } }

		public static bool GetButton(string theName) {
			bool tempHeld;
			return itsButtons.TryGetValue(theName, out tempHeld) && tempHeld;
		}
		public static float GetAxis(string theName) {
			float tempValue;
			itsAxes.TryGetValue(theName, out tempValue);
			return tempValue;
		}
	}
}
