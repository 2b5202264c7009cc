// Stand-in for Unity's assets, sound, camera, time, prefs and player: they hold their values;
// sounds are printed, WWW reads local files, PlayerPrefs live in a file in the working directory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine {
	public enum FilterMode { Point, Bilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer }

	public class Texture : Object { }

	public class Texture2D : Texture {
		public FilterMode filterMode;
		public TextureWrapMode wrapMode;
	}

	public class TextAsset : Object {
		public string text;

		public TextAsset(string theText) { text = theText; }
	}

	public class AudioClip : Object { }

	public class Material : Object {
		public Color color = new Color(1, 1, 1, 1);
		public Texture mainTexture;

		public Material() { }
		public Material(Material theSource) { name = theSource.name; color = theSource.color; mainTexture = theSource.mainTexture; }
	}

	public static class Shader {
		/// <summary>
		/// This does nothing in this stub; Unity's call loads every shader ahead of its first use.
		/// </summary>
		public static void WarmupAllShaders() { }
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];

		// Nothing is drawn, so normals are not kept
		public void RecalculateNormals() { }
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	public class Renderer : Component {
		internal Material itsMaterial;
		private GameObject itsOwner;

		// A copied object gets its own instance the first time it reads material, as in Unity
		public Material material {
			get {
				if (itsMaterial && itsOwner != gameObject) itsMaterial = new Material(itsMaterial);
				itsOwner = gameObject;
				return itsMaterial;
			}
			set { itsMaterial = value; itsOwner = gameObject; }
		}
	}

	public class MeshRenderer : Renderer { }

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip theClip, Vector3 thePosition, float theVolume) {
			Player.Print(string.Format(CultureInfo.InvariantCulture, "sound {0} at {1} volume {2:0.00}", theClip.name, thePosition, theVolume));
		}
	}

	// Reads a file:// address at once; the texture is named after the file
	public class WWW {
		public string error;
		public Texture2D texture;

		public WWW(string theUrl) {
			string tempPath = theUrl.StartsWith("file://") ? theUrl.Substring(7) : theUrl;
			if (File.Exists(tempPath)) texture = new Texture2D { name = Path.GetFileName(tempPath) }; else error = "cannot read " + theUrl;
		}
	}

	public static class PlayerPrefs {
		private const string itsFile = "PlayerPrefs.txt";
		private static Dictionary<string, object> itsValues = new Dictionary<string, object>();

		// What Save wrote, read at each start: one line a key, its type, name and value
		internal static void Load() {
			itsValues.Clear();
			if (!File.Exists(itsFile)) return;
			foreach (string tempLine in File.ReadAllLines(itsFile)) {
				string[] tempParts = tempLine.Split('\t', 3);
				itsValues[tempParts[1]] = tempParts[0] == "float" ? float.Parse(tempParts[2], CultureInfo.InvariantCulture) : tempParts[0] == "int" ? int.Parse(tempParts[2]) : (object)tempParts[2];
			}
		}
		public static void Save() {
			List<string> tempLines = new List<string>();
			foreach (KeyValuePair<string, object> tempPair in itsValues) {
				string tempType = tempPair.Value is float ? "float" : tempPair.Value is int ? "int" : "string";
				tempLines.Add(tempType + "\t" + tempPair.Key + "\t" + Convert.ToString(tempPair.Value, CultureInfo.InvariantCulture));
			}
			File.WriteAllLines(itsFile, tempLines);
		}
		public static bool HasKey(string theKey) { return itsValues.ContainsKey(theKey); }
		public static float GetFloat(string theKey) { return Get(theKey, 0f); }
		public static float GetFloat(string theKey, float theDefault) { return Get(theKey, theDefault); }
		public static int GetInt(string theKey, int theDefault) { return Get(theKey, theDefault); }
		public static string GetString(string theKey, string theDefault) { return Get(theKey, theDefault); }
		public static void SetFloat(string theKey, float theValue) { itsValues[theKey] = theValue; }
		public static void SetInt(string theKey, int theValue) { itsValues[theKey] = theValue; }
		public static void SetString(string theKey, string theValue) { itsValues[theKey] = theValue; }

		private static T Get<T>(string theKey, T theDefault) {
			object tempValue;
			return itsValues.TryGetValue(theKey, out tempValue) && tempValue is T ? (T)tempValue : theDefault;
		}
	}

	// The standalone Windows player
	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static bool isEditor { get { return false; } }
		public static bool isWebPlayer { get { return false; } }
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Game_Data"); } }

		// Saves the prefs, as Unity does on quitting, and ends the loop
		public static void Quit() {
			PlayerPrefs.Save();
			Player.Print("quit");
			Player.isQuitting = true;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// This is a fixed step in this stub; Unity's deltaTime is the time the last frame really
		/// took.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Screen {
		public static int width { get; internal set; }
		public static int height { get; internal set; }
	}

	// A pinhole at its position looking along +z, 60 degrees high
	public class Camera : Behaviour {
		private static readonly float itsTan = (float)Math.Tan(Math.PI / 6);

		public static Camera main { get { return Player.Live().Find(tempObject => tempObject.tag == "MainCamera" && tempObject.camera && tempObject.camera.enabled)?.camera; } }

		/// <summary>
		/// The camera's rotation is never read here, and ScreenPointToRay works the same way from
		/// the other side. Unity projects through the camera's whole transform and its field of
		/// view.
		/// </summary>
		public Vector3 WorldToViewportPoint(Vector3 thePoint) {
			Vector3 tempOffset = thePoint - transform.position;
			return new Vector3(0.5f + tempOffset.x / (2 * tempOffset.z * itsTan * aspect), 0.5f + tempOffset.y / (2 * tempOffset.z * itsTan), tempOffset.z);
		}
		public Ray ScreenPointToRay(Vector3 thePoint) {
			return new Ray(transform.position, new Vector3((thePoint.x / Screen.width - 0.5f) * 2 * itsTan * aspect, (thePoint.y / Screen.height - 0.5f) * 2 * itsTan, 1));
		}

		private static float aspect { get { return (float)Screen.width / Screen.height; } }
	}
}
