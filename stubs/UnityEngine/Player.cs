// Stand-in for the Unity player: the scene's objects, the frame loop that sends the scripts their
// messages, and the loop of typed commands that stands for the screen, the mouse and the keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine {
	public static class Player {
		internal static List<GameObject> itsObjects = new List<GameObject>();
		internal static List<Coroutine> itsCoroutines = new List<Coroutine>();
		internal static List<Object> itsDoomed = new List<Object>();
		internal static int itsFrame;
		internal static bool isQuitting;
		private static TextWriter itsOutput = Console.Out;
		private static GameObject itsPressed;
		private static Dictionary<(Type, string), MethodInfo> itsMethods = new Dictionary<(Type, string), MethodInfo>();

		// A new start: the old scene's objects are gone, and time, screen, input and prefs begin again
		public static void Reset() {
			foreach (GameObject tempObject in itsObjects) tempObject.isDestroyed = true;
			itsObjects.Clear();
			itsCoroutines.Clear();
			itsDoomed.Clear();
			itsFrame = 0;
			isQuitting = false;
			Time.time = 0;
			Screen.width = 800;
			Screen.height = 600;
			Input.itsAxes.Clear();
			Input.itsButtons.Clear();
			Input.itsPointer = Vector2.zero;
			Input.isHeld = Input.wasHeld = false;
			GUI.itsDrawn.Clear();
			AudioListener.volume = 1;
			PlayerPrefs.Load();
		}

		// Runs the typed commands of the README until their end or Application.Quit
		public static void Run(TextReader theInput, TextWriter theOutput) {
			string tempLine;
			itsOutput = theOutput;
			while (!isQuitting && (tempLine = theInput.ReadLine()) != null) {
				string[] tempWords = tempLine.Split(' ', StringSplitOptions.RemoveEmptyEntries);
				try {
					switch (tempWords.Length > 0 ? tempWords[0] : string.Empty) {
					case "mouse": Input.itsPointer = new Vector2(Number(tempWords[1]), Number(tempWords[2])); break;
					case "down": Input.isHeld = true; break;
					case "up": Input.isHeld = false; break;
					case "axis": Input.itsAxes[tempWords[1]] = Number(tempWords[2]); break;
					case "button": Input.itsButtons[tempWords[1]] = tempWords[2] == "1"; break;
					case "wait":
						for (int i = (int)Math.Round(Number(tempWords[1]) / Time.deltaTime); 0 < i && !isQuitting; i--) Frame();
						break;
					case "size":
						Screen.width = int.Parse(tempWords[1]);
						Screen.height = int.Parse(tempWords[2]);
						break;
					case "show": Show(); break;
					case "": break;
					default: Print("unknown command: " + tempLine); break;
					}
				} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
					Print("bad command: " + tempLine);
				}
			}
		}

		// One frame of 0.02 s
		public static void Frame() {
			foreach (Component tempScript in Components()) if (!tempScript.isAwake) {
				tempScript.isAwake = true;
				Call(tempScript, "Awake", null);
			}
			foreach (Component tempScript in Components()) if (tempScript.isAwake && !tempScript.isStarted) {
				tempScript.isStarted = true;
				Call(tempScript, "Start", null);
			}
			Broadcast("FixedUpdate");
			Physics.Step();
			MouseMessages();
			Broadcast("Update");
			foreach (Coroutine tempCoroutine in itsCoroutines.ToArray()) {
				if (tempCoroutine.itsOwner && tempCoroutine.ready) tempCoroutine.Step();
				if (!tempCoroutine.itsOwner || tempCoroutine.isDone) itsCoroutines.Remove(tempCoroutine);
			}
			GUI.itsDrawn.Clear();
			foreach (Component tempScript in Components()) if (tempScript.isStarted) {
				GUI.Begin();
				Call(tempScript, "OnGUI", null);
			}
			foreach (Object tempObject in itsDoomed) tempObject.isDestroyed = true;
			itsDoomed.Clear();
			itsObjects.RemoveAll(tempObject => tempObject.isDestroyed);
			Input.wasHeld = Input.isHeld;
			itsFrame++;
			Time.time += Time.deltaTime;
		}

		internal static List<GameObject> Live() { return itsObjects.FindAll(tempObject => tempObject.isActive && !tempObject.isDestroyed); }

		// Calls the method of that name, public or not, on each script of the object, with the value as it is
		internal static void Send(GameObject theObject, string theName, object theValue, bool theStartedOnly) {
			foreach (Component tempScript in theObject.itsComponents.ToArray()) if (tempScript.isStarted || !theStartedOnly) Call(tempScript, theName, theValue);
		}

		internal static void Print(string theLine) { itsOutput.WriteLine(theLine); }

		private static void Call(Component theScript, string theName, object theValue) {
			MethodInfo tempMethod;
			if (!itsMethods.TryGetValue((theScript.GetType(), theName), out tempMethod)) {
				tempMethod = theScript.GetType().GetMethod(theName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				itsMethods[(theScript.GetType(), theName)] = tempMethod;
			}
			if (tempMethod == null) return;
			ParameterInfo[] tempParameters = tempMethod.GetParameters();
			// Unity does not convert: a value of another type reaches no one
			if (tempParameters.Length == 1 && !tempParameters[0].ParameterType.IsInstanceOfType(theValue)) {
				Print("SendMessage " + theName + " has wrong parameters for " + theScript.GetType().Name);
				return;
			}
			object tempResult = tempMethod.Invoke(theScript, BindingFlags.DoNotWrapExceptions, null, tempParameters.Length == 0 ? null : new object[] { theValue }, null);
			// An IEnumerator Start runs as a coroutine
			if (tempResult is IEnumerator) ((MonoBehaviour)theScript).StartCoroutine((IEnumerator)tempResult);
		}

		internal static List<Component> Components() {
			List<Component> tempFound = new List<Component>();
			foreach (GameObject tempObject in Live()) tempFound.AddRange(tempObject.itsComponents);
			return tempFound;
		}

		private static void Broadcast(string theName) {
			foreach (Component tempScript in Components()) if (tempScript.isStarted) Call(tempScript, theName, null);
		}

		// OnMouseOver to the first collider under the pointer, OnMouseDown as the button goes down over it,
		// OnMouseUp to that same object as it goes up
		private static void MouseMessages() {
			RaycastHit tempHit;
			Camera tempCamera = Camera.main;
			GameObject tempOver = tempCamera && Physics.Raycast(tempCamera.ScreenPointToRay(Input.mousePosition), out tempHit) ? tempHit.transform.gameObject : null;
			if (tempOver) Send(tempOver, "OnMouseOver", null, true);
			if (Input.isPressed) {
				itsPressed = tempOver;
				if (tempOver) Send(tempOver, "OnMouseDown", null, true);
			}
			if (!Input.isHeld && Input.wasHeld && itsPressed) Send(itsPressed, "OnMouseUp", null, true);
		}

		// What the last frame drew, then each scene object with its screen point and its material's texture
		private static void Show() {
			foreach (string tempLine in GUI.itsDrawn) Print(tempLine);
			Camera tempCamera = Camera.main;
			foreach (GameObject tempObject in Live()) {
				Vector3 tempPoint = tempCamera.WorldToViewportPoint(tempObject.transform.position);
				Renderer tempRenderer = tempObject.renderer;
				Texture tempTexture = tempRenderer && tempRenderer.itsMaterial ? tempRenderer.itsMaterial.mainTexture : null;
				string tempAt = 0 < tempPoint.z ? string.Format(CultureInfo.InvariantCulture, "{0:0},{1:0}", tempPoint.x * Screen.width, (1 - tempPoint.y) * Screen.height) : "-";
				Print("object " + tempObject.name + " at " + tempAt + " texture " + (tempTexture ? tempTexture.name : "-"));
			}
		}

		private static float Number(string theWord) { return float.Parse(theWord, CultureInfo.InvariantCulture); }
	}
}
