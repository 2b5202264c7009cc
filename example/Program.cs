// The start: builds the scene that a Unity scene file would hold, with blank placeholder art and
// sounds, then hands standard input to the stand-in's command loop.
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Scene.Build runs first and fills the scene; Player.Run then reads commands from standard input
/// and writes its replies to standard output.
/// </summary>
public static class Program {
	public static void Main() {
		Scene.Build();
		Player.Run(Console.In, Console.Out);
	}
}

public static class Scene {
	/// <summary>
	/// Each disc is built flat in the x-z plane, facing +y. The 90 degrees about x turn that face
	/// to +z, and the 180 about y then point it at -z, toward the main camera, which sits at z = -5
	/// and looks along +z.
	/// </summary>
	private static readonly Quaternion itsTargetTurn = Quaternion.Euler(90, 180, 0);

	public static void Build() {
		Player.Reset();
		// Camera.main looks for a live object with this tag and an enabled camera, so this is the
		// camera it returns.
		GameObject tempCamera = new GameObject("Main Camera") { tag = "MainCamera" };
		tempCamera.transform.position = new Vector3(0, 2, -5);
		tempCamera.AddComponent<Camera>();

		GameObject tempHelp = new GameObject("HelpCamera");
		// The help camera sits where the main camera does. Its camera starts disabled, and it has
		// no MainCamera tag.
		tempHelp.transform.position = tempCamera.transform.position;
		tempHelp.AddComponent<Camera>().enabled = false;
		HelpAction tempHelpAction = tempHelp.AddComponent<HelpAction>();
		tempHelpAction.itsHelpTexts = new[] { Data("Help1.txt"), Data("Help2.txt") };
		tempHelpAction.itsBackdrop = Art("HelpBackdrop");
		tempHelpAction.itsTextStyle = new GUIStyle();
		tempHelpAction.itsButtonStyle = new GUIStyle();

		// Templates
		GameObject tempMenu = Template(Make("MenuPlane", new Vector3(-2.28f, 3.38f, -1), new Vector3(0.92f, 0.92f, 0), true));
		MenuAction tempMenuAction = tempMenu.AddComponent<MenuAction>();
		tempMenuAction.itsHoldTime = 3;
		tempMenuAction.itsVolumePicture = new[] { Art("Volume0"), Art("Volume1"), Art("Volume2"), Art("Volume3") };
		tempMenuAction.itsButtonStyle = new GUIStyle();
		tempMenuAction.itsMessageStyle = new GUIStyle();

		// These are two effect templates with the same script: the target is given the first and
		// the ball catcher the second.
		GameObject tempBreak = Template(Make("BreakEffect", Vector3.zero, Vector3.one, false));
		tempBreak.AddComponent<TargetBreakAction>();
		GameObject tempBallEffect = Template(Make("BallEffect", Vector3.zero, Vector3.one, false));
		tempBallEffect.AddComponent<TargetBreakAction>();

		// The target and the dummy get the same disc at the same place; only the target is solid
		// and tagged GameTarget.
		GameObject tempTarget = Template(Disc(Make("GameTarget", new Vector3(0, 0.4f, 0.5f), Vector3.one, true)));
		tempTarget.tag = "GameTarget";
		TargetAction tempTargetAction = tempTarget.AddComponent<TargetAction>();
		tempTargetAction.itsBreakEffect = tempBreak;
		tempTargetAction.itsPhysicMaterial = new PhysicMaterial();
		tempTargetAction.itsBallSoundClip = new AudioClip { name = "TargetBall" };
		tempTargetAction.itsBallSoundVolume = 0.8f;
		tempTarget.AddComponent<MeshCracker>();
		tempTarget.AddComponent<TextureAlternater>();

		GameObject tempDummy = Template(Disc(Make("DummyTarget", new Vector3(0, 0.4f, 0.5f), Vector3.one, false)));
		tempDummy.AddComponent<DummyTargetAction>();
		tempDummy.AddComponent<TextureAlternater>();

		GameObject[] tempBalls = { Ball("RedBall"), Ball("GreenBall"), Ball("BlueBall") };

		GameObject tempStart = Template(Make("StartPlane", new Vector3(0, 0.5f, 1), new Vector3(2, 0.5f, 0), false));
		tempStart.AddComponent<MessagePlaneAction>();
		GameObject tempEnd = Template(Make("EndPlane", new Vector3(0, 0.5f, 1), new Vector3(2, 0.5f, 0), false));
		tempEnd.AddComponent<MessagePlaneAction>();

		// The cube at the top left, where the hint's arrow points
		GameObject tempMaster = Make("MasterControll", new Vector3(-2.71f, 4.08f, -1), Vector3.one * 0.3f, true);
		// Every controller script sits on this one cube. The world controller is handed the
		// inactive templates, not copies of them.
		GameWorldController tempWorld = tempMaster.AddComponent<GameWorldController>();
		tempWorld.itsMenuPlane = tempMenu;
		tempWorld.itsGameTarget = tempTarget;
		tempWorld.itsStartPlane = tempStart;
		tempWorld.itsEndPlane = tempEnd;
		tempWorld.itsMessageStyle = new GUIStyle();
		ScoreManager tempScore = tempMaster.AddComponent<ScoreManager>();
		tempScore.itsScoreStyle = new GUIStyle();
		tempScore.itsRecordStyle = new GUIStyle();
		tempScore.itsTitleStyle = new GUIStyle();
		tempMaster.AddComponent<CubeMotor>().itsTimeStyle = new GUIStyle();
		TextureAltMaster tempSkins = tempMaster.AddComponent<TextureAltMaster>();
		// The default skin is the blank texture that Make gave the target, named GameTarget.
		// Reading material on the template's own renderer returns that same instance, not a copy.
		tempSkins.itsDefaultTexture = (Texture2D)tempTarget.renderer.material.mainTexture;
		tempSkins.itsDummyTarget = tempDummy;
		tempMaster.AddComponent<ScreenManager>();
		VersionDisplay tempVersion = tempMaster.AddComponent<VersionDisplay>();
		tempVersion.itsVersionText = Data("Version.txt");
		tempVersion.itsVersionStyle = new GUIStyle();

		// The launcher fills the lower middle of the screen, where its hint stands
		LauncherAction tempLauncher = Make("Launcher", new Vector3(0, 0.79f, -2), new Vector3(1.2f, 0.35f, 0), true).AddComponent<LauncherAction>();
		tempLauncher.itsGameBalls = tempBalls;
		tempLauncher.itsMessageStyle = new GUIStyle();

		// The floor and the walls around the targets
		Wall(Make("Floor", new Vector3(0, -0.25f, 1.5f), new Vector3(7, 0.5f, 9), true));
		// The floor is 7 wide and spans z from -3 to 6, with its top at y = 0. The back wall, 0.5
		// thick at z = 6.25, starts at z = 6. The side walls at x = ±3.75 start at the floor's
		// edges, x = ±3.5.
		Wall(Make("BackWall", new Vector3(0, 1.5f, 6.25f), new Vector3(7, 4, 0.5f), true));
		Wall(Make("LeftWall", new Vector3(-3.75f, 1.5f, 1.5f), new Vector3(0.5f, 4, 9), true));
		Wall(Make("RightWall", new Vector3(3.75f, 1.5f, 1.5f), new Vector3(0.5f, 4, 9), true));

		// Behind the targets, the ball catcher; below everything, the cleaner
		GameObject tempCatcher = Make("BallCatcher", new Vector3(0, 1, 4), new Vector3(6, 4, 1), true);
		// Both triggers need the collider that Make adds for isSolid true, or
		// GetComponent<Collider> gives null. The catcher spans z from 3.5 to 4.5, in front of the
		// back wall. The cleaner spans y from -5 to -3, under the floor.
		tempCatcher.GetComponent<Collider>().isTrigger = true;
		tempCatcher.AddComponent<BallCatcherAction>().itsBallEffect = tempBallEffect;
		GameObject tempCleaner = Make("Cleaner", new Vector3(0, -4, 1.5f), new Vector3(40, 2, 40), true);
		tempCleaner.GetComponent<Collider>().isTrigger = true;
		tempCleaner.AddComponent<CleanerAction>();
	}

	// An object with a blank texture named after it and, if asked, a box collider
	private static GameObject Make(string theName, Vector3 thePosition, Vector3 theScale, bool isSolid) {
		// Each blank texture is named after its object, and a collider is added only when isSolid
		// is true.
		GameObject tempObject = new GameObject(theName);
		tempObject.transform.position = thePosition;
		tempObject.transform.localScale = theScale;
		tempObject.AddComponent<MeshRenderer>().material = new Material { mainTexture = Art(theName) };
		if (isSolid) tempObject.AddComponent<Collider>();
		return tempObject;
	}

	/// <summary>
	/// Inactive objects get no messages and are not found; copies made with Instantiate are active.
	/// </summary>
	private static GameObject Template(GameObject theObject) {
		theObject.SetActive(false);
		return theObject;
	}

	// A disc of eight triangles, 0.25 across, facing the camera
	private static GameObject Disc(GameObject theObject) {
		// Vertex 0 keeps its default (0, 0, 0) as the centre. Vertices 1 to 8 lie on a ring of
		// radius 0.25, one every 45 degrees, so i = 2 gives (0, 0, 0.25).
		Vector3[] tempVertices = new Vector3[9];
		int[] tempTriangles = new int[24];
		for (int i = 0; i < 8; i++) {
			tempVertices[i + 1] = new Vector3(0.25f * (float)Math.Cos(i * Math.PI / 4), 0, 0.25f * (float)Math.Sin(i * Math.PI / 4));
			// The first index of each triangle stays 0, the centre. Triangle i joins it to ring
			// vertices (i + 1) % 8 + 1 and i + 1, so i = 7 gives 0, 1, 8 and closes the fan.
			tempTriangles[i * 3 + 1] = (i + 1) % 8 + 1;
			tempTriangles[i * 3 + 2] = i + 1;
		}
		theObject.AddComponent<MeshFilter>().mesh = new Mesh { vertices = tempVertices, triangles = tempTriangles };
		theObject.transform.rotation = itsTargetTurn;
		return theObject;
	}

	private static GameObject Ball(string theName) {
		GameObject tempBall = Template(Make(theName, Vector3.zero, Vector3.one * 0.1f, true));
		tempBall.tag = "GameBall";
		// This replaces the texture that Make gave, so RedBall is shown with the texture named
		// Red.
		tempBall.renderer.material.mainTexture = Art(theName.Replace("Ball", string.Empty));
		Rigidbody tempBody = tempBall.AddComponent<Rigidbody>();
		tempBody.isKinematic = true;
		tempBody.useGravity = false;
		tempBall.AddComponent<BallAction>();
		return tempBall;
	}

	private static void Wall(GameObject theWall) {
		WallAction tempWall = theWall.AddComponent<WallAction>();
		tempWall.itsBallSoundClip = new AudioClip { name = "WallBall" };
		tempWall.itsBallSoundVolume = 0.6f;
		tempWall.itsFragmentSoundClip = new AudioClip { name = "WallFragment" };
		tempWall.itsFragmentSoundVolume = 0.4f;
	}

	private static Texture2D Art(string theName) { return new Texture2D { name = theName }; }

	/// <summary>
	/// Text files are read from a Data folder beside the program. File.ReadAllText throws if one is
	/// missing, and that stops Build.
	/// </summary>
	private static TextAsset Data(string theFile) { return new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", theFile))); }
}
