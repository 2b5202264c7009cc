// Stand-in for Unity's object model: Object, GameObject, Component, Transform, MonoBehaviour and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		public string name;
		internal bool isDestroyed;

		internal virtual bool alive { get { return !isDestroyed; } }

		// Unity's test: false for null and for a destroyed object
		public static implicit operator bool(Object theObject) { return !ReferenceEquals(theObject, null) && theObject.alive; }

		/// <summary>
		/// Only a GameObject can be copied in this stub, and a component throws
		/// InvalidCastException. Unity copies the component's whole object and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate(Object theOriginal) { return ((GameObject)theOriginal).Copy(); }
		public static Object Instantiate(Object theOriginal, Vector3 thePosition, Quaternion theRotation) {
			GameObject tempCopy = ((GameObject)theOriginal).Copy();
			tempCopy.transform.position = thePosition;
			tempCopy.transform.rotation = theRotation;
			return tempCopy;
		}
		// Takes effect at the end of the frame
		public static void Destroy(Object theObject) { Player.itsDoomed.Add(theObject); }
		public static Object[] FindObjectsOfType(Type theType) {
			List<Object> tempFound = new List<Object>(Player.Live());
			tempFound.AddRange(Player.Components());
			return tempFound.FindAll(theType.IsInstanceOfType).ToArray();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		internal bool isActive = true;
		internal List<Component> itsComponents = new List<Component>();

		public GameObject(string theName) {
			name = theName;
			AddComponent(typeof(Transform));
			Player.itsObjects.Add(this);
		}

		public Transform transform { get { return (Transform)itsComponents[0]; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		// A template is made inactive: it gets no messages and is not found
		public void SetActive(bool theValue) { isActive = theValue; }
		public Component AddComponent(Type theType) {
			Component tempComponent = (Component)Activator.CreateInstance(theType);
			tempComponent.gameObject = this;
			itsComponents.Add(tempComponent);
			return tempComponent;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component GetComponent(Type theType) { return itsComponents.Find(theType.IsInstanceOfType); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public void SendMessage(string theName, object theValue) { Player.Send(this, theName, theValue, false); }
		/// <summary>
		/// The options are ignored in this stub. In Unity, RequireReceiver, which is the default
		/// for the two-argument call, logs an error when nothing takes the message.
		/// </summary>
		public void SendMessage(string theName, object theValue, SendMessageOptions theOptions) { Player.Send(this, theName, theValue, false); }
		public static GameObject Find(string theName) { return Player.Live().Find(tempObject => tempObject.name == theName); }

		// An active copy with copies of the components
		internal GameObject Copy() {
			GameObject tempCopy = (GameObject)MemberwiseClone();
			tempCopy.name = name + "(Clone)";
			tempCopy.isActive = true;
			tempCopy.itsComponents = itsComponents.ConvertAll(tempComponent => tempComponent.CopyTo(tempCopy));
			Player.itsObjects.Add(tempCopy);
			return tempCopy;
		}
	}

	public class Component : Object {
		internal bool isAwake, isStarted;

		public GameObject gameObject { get; internal set; }
		internal override bool alive { get { return !isDestroyed && gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Camera camera { get { return gameObject.camera; } }
		public string tag { get { return gameObject.tag; } }

		public Component GetComponent(Type theType) { return gameObject.GetComponent(theType); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component CopyTo(GameObject theObject) {
			Component tempCopy = (Component)MemberwiseClone();
			tempCopy.gameObject = theObject;
			tempCopy.isAwake = tempCopy.isStarted = false;
			return tempCopy;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public void Translate(Vector3 theMove, Space theSpace) { position += theSpace == Space.World ? theMove : rotation * theMove; }
		public void RotateAround(Vector3 thePoint, Vector3 theAxis, float theAngle) {
			Quaternion tempTurn = Quaternion.AngleAxis(theAngle, theAxis);
			position = thePoint + tempTurn * (position - thePoint);
			rotation = tempTurn * rotation;
		}
		public Vector3 TransformDirection(Vector3 theDirection) { return rotation * theDirection; }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public bool useGUILayout = true;

		// Runs to the first yield at once, then on in the frame loop
		public Coroutine StartCoroutine(IEnumerator theRoutine) {
			Coroutine tempCoroutine = new Coroutine(this, theRoutine);
			tempCoroutine.Step();
			if (!tempCoroutine.isDone) Player.itsCoroutines.Add(tempCoroutine);
			return tempCoroutine;
		}
	}

	public class WaitForSeconds {
		internal float itsSeconds;

		public WaitForSeconds(float theSeconds) { itsSeconds = theSeconds; }
	}

	public class Coroutine {
		internal MonoBehaviour itsOwner;
		internal bool isDone;
		private IEnumerator itsRoutine;
		private object itsWait;
		private float itsWaitEnd;
		private int itsFrame;

		internal Coroutine(MonoBehaviour theOwner, IEnumerator theRoutine) { itsOwner = theOwner; itsRoutine = theRoutine; }

		// null, a WWW and the like: the next frame; WaitForSeconds: its time; a Coroutine: its end
		internal bool ready {
			get {
				Coroutine tempOther = itsWait as Coroutine;
				return itsFrame < Player.itsFrame && (tempOther != null ? tempOther.isDone : itsWaitEnd <= Time.time);
			}
		}

		internal void Step() {
			itsFrame = Player.itsFrame;
			isDone = !itsRoutine.MoveNext();
			itsWait = isDone ? null : itsRoutine.Current;
			WaitForSeconds tempWait = itsWait as WaitForSeconds;
			itsWaitEnd = tempWait != null ? Time.time + tempWait.itsSeconds : 0;
		}
	}
}
