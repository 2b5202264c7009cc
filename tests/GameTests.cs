// Each job of the game, run on example/'s scene through the stand-in's typed commands.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests share Player's static lists and the process-wide current directory, so the assembly
/// attribute keeps them from running in parallel; each instance gets its own temporary folder, so a
/// prefs file written by one test never reaches another.
/// </summary>
public class GameTests : IDisposable {
	/// <summary>
	/// A relative name, so it resolves inside this test's folder once the constructor has set the
	/// current directory; tests write it before Scene.Build to seed saved values and read it back
	/// to check what was saved.
	/// </summary>
	private const string Prefs = "PlayerPrefs.txt";
	private readonly string itsFolder = Directory.CreateTempSubdirectory().FullName;

	// Each test starts the game in a folder of its own
	public GameTests() {
		// Set before Scene.Build so that files the tests create or read by relative path, such as
		// the prefs file and the Supplement folder, live in this test's folder.
		Directory.SetCurrentDirectory(itsFolder);
		Scene.Build();
	}

	public void Dispose() {
		// The current directory moves out first, since Windows cannot delete a folder that is
		// still the current directory.
		Directory.SetCurrentDirectory(Path.GetTempPath());
		Directory.Delete(itsFolder, true);
	}

	// Runs commands, parted by "; ", and gives what the program printed
	private static string Play(string theCommands) {
		// Each "; " becomes a line break, so Run reads one command per line; a trailing "; " only
		// adds an empty line, which Run skips.
		StringWriter tempOutput = new StringWriter();
		// Run reads until the input ends, so every requested frame has run before the output is
		// returned; once the game has quit, Run stops reading, and later commands do nothing.
		Player.Run(new StringReader(theCommands.Replace("; ", "\n")), tempOutput);
		return tempOutput.ToString();
	}

	/// <summary>
	/// A wait of 0.02 runs round(0.02 / Time.deltaTime) frames: the button is held for that wait
	/// and released for the next, so MouseMessages sees the press and, by comparing isHeld with
	/// wasHeld, the release.
	/// </summary>
	private static string Click(int x, int y) { return "mouse " + x + " " + y + "; down; wait 0.02; up; wait 0.02; "; }

	// Points at the cube, then clicks a menu button
	private static string Menu(int y) { return "mouse 48 30; wait 0.1; " + Click(100, y); }

	/// <summary>
	/// Regex.Escape makes the text literal, so brackets such as "(Clone)" match as characters.
	/// </summary>
	private static int Count(string theOutput, string theText) { return Regex.Matches(theOutput, Regex.Escape(theText)).Count; }

	private static GameObject Find(string theName) { return GameObject.Find(theName); }

	// Click, hold and let go on the launcher, at the middle of its hint
	private static string Throw(float theHold) { return "mouse 400 510; down; wait " + theHold + "; up; wait 0.02; "; }

	// What direct calls print
	private static string Printed(Action theCalls) {
		StringWriter tempOutput = new StringWriter();
		// With empty input, Run only swaps in the new writer and returns at once, so whatever the
		// action prints, such as sound lines, goes to this writer without any frame running.
		Player.Run(new StringReader(string.Empty), tempOutput);
		theCalls();
		return tempOutput.ToString();
	}

	// Runs frames until the round's end plane appears
	private static void WaitForEndPlane() {
		// Bounded at 1000 steps of 0.1 s, or 100 s of game time, so a round that never ends stops
		// the loop and leaves the asserts that follow to fail instead of hanging.
		for (int i = 0; i < 1000 && !Find("EndPlane(Clone)"); i++) Play("wait 0.1");
	}

	// Runs frames until a new target has started
	private static GameObject WaitForTarget() {
		for (int i = 0; i < 400 && !Find("GameTarget(Clone)"); i++) Play("wait 0.02");
		// Frame calls Awake and Start at the beginning of the next frame, so this extra frame lets
		// the new target finish starting before it is used.
		Play("wait 0.02");
		return Find("GameTarget(Clone)");
	}

	// The skin of the newest dummy target
	private static string Worn(string theOutput) { return Regex.Matches(theOutput, "object DummyTarget\\(Clone\\) at \\S+ texture (\\S+)").Last().Groups[1].Value; }

	[Fact]
	public void TitleScreenShowsHintVersionAndHighScores() {
		// show prints GUI.itsDrawn, which Frame clears and refills each frame, so it lists what
		// the last frame drew.
		string tempShown = Play("wait 1; show");
		Assert.Contains("label \"←ここにマウスポインタを合わせるとメニューが表示されます。\" at 70,17", tempShown);
		Assert.Contains("label \"Ver. 1.00\" at 10,575", tempShown);
		Assert.Contains("label \"Hi-Scores\" at 660,70", tempShown);
		// The high-score table on a fresh folder: five rows at x 650, each reading 0.
		Assert.Equal(5, Regex.Matches(tempShown, "label \"0\" at 650,").Count);
		// The rotation must change over 0.1 s, which shows that the object keeps turning on the
		// title screen.
		Quaternion tempTurn = Find("MasterControll").transform.rotation;
		Play("wait 0.1");
		Assert.NotEqual(tempTurn.y, Find("MasterControll").transform.rotation.y);
	}

	[Fact]
	public void MenuOpensOnTheCubeAndClosesAfterItsHoldTime() {
		// The first wait lets Awake and Start run before the pointer moves onto the cube at 48,30.
		Assert.Contains("button \"ゲームを開始\"", Play("wait 0.2; mouse 48 30; wait 0.1; show"));
		string tempShown = Play("show");
		Assert.Contains("button \"ゲームの説明\"", tempShown);
		Assert.Contains("button \"終了\"", tempShown);
		Assert.Contains("slider \"0.80\" at 64,169", tempShown);
		// On the cube, on the menu between its buttons, on a control: it stays
		foreach (string tempPlace in new[] { "48 30", "100 93", "100 140" }) Assert.Contains("button \"終了\"", Play("mouse " + tempPlace + "; wait 4; show"));
		// Away from the cube and the menu, the menu is gone within 3.2 s, while 4 s over the
		// places above keeps it open.
		Assert.DoesNotContain("button", Play("mouse 400 300; wait 3.2; show"));
	}

	[Fact]
	public void VolumeIsSavedOnlyWhenTheSliderMovedAndReadAtTheNextStart() {
		Play("wait 0.2");
		// The file is deleted after the scene has started, so a file that appears later can only
		// come from a new save.
		File.Delete(Prefs);
		Play("mouse 48 30; wait 0.1; mouse 400 300; wait 3.2");
		// Opening and closing the menu without moving the slider must not write the file.
		Assert.False(File.Exists(Prefs));
		// The click at 114,175 on the slider drawn at 64,169 sets the volume to 0.5 at once, but
		// it is not yet saved.
		Play("mouse 48 30; wait 0.1; mouse 114 175; down; wait 0.04; up; wait 0.02");
		Assert.Equal(0.5f, AudioListener.volume, 3);
		Assert.False(File.Exists(Prefs));
		// The value is saved only when the menu closes.
		Play("mouse 400 300; wait 3.2");
		Assert.Contains("float\tSoundVolumeLevel\t0.5", File.ReadAllText(Prefs));
		// After a rebuild and one frame, the 0.5 can only have come back from the saved file.
		Scene.Build();
		Play("wait 0.02");
		Assert.Equal(0.5f, AudioListener.volume, 3);
	}

	[Fact]
	public void RoundCountsDownRaisesTargetsByLevelAndEnds() {
		// Menu(75) clicks the start button, and the start plane shows that the round has begun.
		Assert.Contains("object StartPlane(Clone)", Play("wait 0.2; " + Menu(75) + "wait 0.1; show"));
		string tempShown = Play("wait 3.3; show");
		Assert.Matches("label \"90\" at 4[45][0-9],43", tempShown);
		// The target's z marks its level: 0.5 at the first level, 1.0 higher for each level up.
		Assert.Equal(0.5f, Find("GameTarget(Clone)").transform.position.z);
		// A break: one level up; a miss: one level down
		Play("wait 0.6; " + Throw(0.4f) + "wait 1");
		// The throw broke the target, so the next one stands one level up at z 1.5; 4 s without a
		// throw counts as a miss and brings it back to 0.5.
		Assert.Equal(1.5f, Find("GameTarget(Clone)").transform.position.z);
		Play("wait 4");
		Assert.Equal(0.5f, Find("GameTarget(Clone)").transform.position.z);
		// Elapsed since the count showed 90: 0.6 + 0.4 + 0.02 + 1 + 4, or about 6 s, so the label
		// reads 84, within the range 83 to 85.
		Assert.Matches("label \"8[3-5]\" at", Play("show"));
		// About 90 s in, the end plane has not yet appeared, so WaitForEndPlane polls until it
		// does.
		Play("wait 84");
		Assert.Null(Find("EndPlane(Clone)"));
		WaitForEndPlane();
		tempShown = Play("wait 1; show");
		Assert.Contains("object EndPlane(Clone)", tempShown);
		// No label remains on the timer row at y 43 once the round is over.
		Assert.DoesNotMatch("at [0-9]+,43", tempShown);
		// The final score at 300,50 is still fading in, with an alpha from 0.1 to 0.9.
		Assert.Matches("label \"[1-9][0-9]*\" at 300,50 200x50 alpha 0\\.[1-9]", tempShown);
	}

	[Fact]
	public void LauncherThrowsHarderTheLongerTheHoldAndItsHintFades() {
		Assert.Contains("ここをクリックして", Play("wait 0.2; show"));
		Play(Throw(0.4f));
		// A 0.4 s hold gives an upward speed of about 2 and a forward speed of 10.
		Assert.Equal(2, Find("RedBall(Clone)").rigidbody.velocity.y, 0);
		Assert.Equal(10, Find("RedBall(Clone)").rigidbody.velocity.z, 2);
		Assert.Contains("長く押していると", Play("show"));
		// A 1.5 s hold raises the upward speed to about 5.
		Play("wait 2; " + Throw(1.5f));
		Assert.Equal(5, Find("RedBall(Clone)").rigidbody.velocity.y, 0);
		// Three seconds later the second hint is still at least half visible, and ten more seconds
		// remove it.
		Assert.Matches("長く押していると.* alpha 0\\.[5-9]", Play("wait 3; show"));
		Assert.DoesNotContain("長く押していると", Play("wait 10; show"));
	}

	[Fact]
	public void BallNearTheCentreBreaksTheTargetIntoFragmentsAndScores() {
		// Four seconds after the start, the first target is waiting at z 0.5 for a throw.
		Play("wait 0.2; " + Menu(75) + "wait 4");
		Vector3 tempTarget = Find("GameTarget(Clone)").transform.position;
		string tempShown = Play(Throw(0.4f) + "wait 0.3; show");
		// 0.3 s after the throw, the target is gone and eight fragments and a break effect are on
		// screen.
		Assert.Equal(8, Count(tempShown, "object Fragment at"));
		Assert.Contains("object BreakEffect(Clone)", tempShown);
		Assert.Null(Find("GameTarget(Clone)"));
		// By the formula used below, the best score at z 0.5 is (0.5 + 0.5) x (0.25 - 0) x 10000 =
		// 2500, so a hit must land between 1 and 2500.
		int tempScore = int.Parse(Regex.Match(tempShown, "label \"([0-9]+)\" at 300,50").Groups[1].Value);
		Assert.InRange(tempScore, 1, 2500);
		// Each fragment is its triangle, grown and thickened behind its face
		MeshCracker tempCracker = new GameObject("Cracked").AddComponent<MeshCracker>();
		// A single triangle flat in the y = 0 plane, so exactly one fragment comes back.
		tempCracker.gameObject.AddComponent<MeshFilter>().mesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(0, 0, 1), new Vector3(1, 0, 0) }, triangles = new[] { 0, 1, 2 } };
		tempCracker.gameObject.AddComponent<MeshRenderer>().material = new Material();
		Vector3[] tempPiece = tempCracker.CrackMesh().Single().GetComponent<MeshFilter>().mesh.vertices;
		Assert.Equal(0.01f, (tempPiece[3] - tempPiece[0]).magnitude, 5);
		// Vertex 3 lies 0.01 below vertex 0 along -y, the thickness behind the face.
		Assert.Equal(-0.01f, tempPiece[3].y - tempPiece[0].y, 5);
		// The edge from (0,0,1) to (1,0,0) is about 1.41 long, and with 0.01 of growth at each end
		// it comes out 0.02 longer.
		Assert.Equal(1.41f + 2 * 0.01f, (tempPiece[2] - tempPiece[1]).magnitude, 2);
	}

	[Fact]
	public void TargetScoresOnlyWhileWaitingAndBouncesBallsOffCentre() {
		Play("wait 0.2; " + Menu(75));
		GameObject tempTarget = WaitForTarget();
		// Rising: it breaks but scores 0, and the next target is one level up
		Assert.True(tempTarget.GetComponent<TargetAction>().BallHit(tempTarget.transform.position, new Vector3(0, 0, 10), null));
		Play("wait 0.1");
		tempTarget = WaitForTarget();
		Play("wait 0.5");
		Vector3 tempCentre = tempTarget.transform.position;
		TargetAction tempAction = tempTarget.GetComponent<TargetAction>();
		// A copy of the launcher's first ball template, placed at the centre so BallHit has a body
		// to push back.
		GameObject tempBall = (GameObject)UnityEngine.Object.Instantiate(Find("Launcher").GetComponent<LauncherAction>().itsGameBalls[0]);
		tempBall.transform.position = tempCentre;
		// Too slow at the centre: nothing happens
		Assert.False(tempAction.BallHit(tempCentre, new Vector3(0, 0, 0.5f), tempBall));
		// Near the edge a strong kickback, further out a weak one, each with the target's sound
		string tempHeard = Printed(() => {
			tempBall.rigidbody.velocity = new Vector3(0, 0, 10);
			Assert.False(tempAction.BallHit(tempCentre + new Vector3(0.22f, 0, 0), new Vector3(0, 0, 10), tempBall));
			// At 0.22 from the centre the z speed of 10 turns to -1, a rebound; at 0.3 it only
			// drops to 9.
			Assert.Equal(-1, tempBall.rigidbody.velocity.z, 3);
			tempBall.rigidbody.velocity = new Vector3(0, 0, 10);
			Assert.False(tempAction.BallHit(tempCentre + new Vector3(0.3f, 0, 0), new Vector3(0, 0, 10), tempBall));
			Assert.Equal(9, tempBall.rigidbody.velocity.z, 3);
		});
		// Both sound lines are caught, since no frame runs inside Printed.
		Assert.Equal(2, Count(tempHeard, "sound TargetBall at"));
		// Waiting: floor((z + 0.5) x (0.25 - offset) x 10000), here (1.5 + 0.5) x 0.125025 x 10000
		Assert.True(tempAction.BallHit(tempCentre + new Vector3(0, 0.124975f, 0), new Vector3(0, 0, 10), tempBall));
		// The rising hit earlier moved this target up one level, which is where the z of 1.5 comes
		// from: 2 x 0.125025 x 10000 = 2500.5, and the label shows 2500.
		Assert.Contains("label \"2500\" at 300,50", Play("wait 0.1; show"));
	}

	[Fact]
	public void NewHighScoreTakesItsPlaceBlinksAndIsKept() {
		// Seeds HighScore0 to HighScore4 with 5000, 4000, 3000, 2000 and 1000, so a hit that
		// scores between 2000 and 3000 takes fourth place, pushing 2000 down one row and 1000 off
		// the table.
		File.WriteAllLines(Prefs, Enumerable.Range(0, 5).Select(i => "float\tHighScore" + i + "\t" + (5000 - 1000 * i)));
		Scene.Build();
		string tempShown = Play("wait 0.2; " + Menu(75) + "wait 4; " + Throw(0.4f) + "wait 0.3; show");
		string tempScore = Regex.Match(tempShown, "label \"([0-9]+)\" at 300,50").Groups[1].Value;
		WaitForEndPlane();
		string tempRow = "label \"" + tempScore + "\" at 650,190";
		// Over 20 frames the new row is drawn in 10 to 16 of them, which shows that it blinks
		// rather than staying on or off.
		int tempSeen = Enumerable.Range(0, 20).Count(i => Play("wait 0.02; show").Contains(tempRow));
		Assert.InRange(tempSeen, 10, 16);
		Assert.Contains("label \"2000\" at 650,220", Play("show"));
		// By the end of the round, the new table has already been written to the file.
		Assert.Contains("float\tHighScore3\t" + tempScore, File.ReadAllText(Prefs));
		Scene.Build();
		tempShown = Play("wait 0.1; show");
		Assert.Contains(tempRow, tempShown);
		Assert.Contains("label \"3000\" at 650,160", tempShown);
	}

	[Fact]
	public void HelpPagesMoveAndCloseBackToTheMenu() {
		string tempShown = Play("wait 0.2; " + Menu(110) + "wait 0.2; show");
		Assert.Contains("遊び方", tempShown);
		Assert.Contains("button \"次のページ\"", tempShown);
		Assert.Contains("button \"最後のページ\"", tempShown);
		Assert.DoesNotContain("button \"前のページ\"", tempShown);
		Assert.DoesNotContain("button \"最初のページ\"", tempShown);
		// 580,570 on the first page opens the last page; the clicks that follow move between the
		// two pages, and 400,570 closes help.
		tempShown = Play(Click(580, 570) + "show");
		Assert.Contains("得点とオプション", tempShown);
		Assert.Contains("button \"最初のページ\"", tempShown);
		Assert.DoesNotContain("button \"次のページ\"", tempShown);
		Assert.Contains("遊び方", Play(Click(210, 570) + "show"));
		Assert.Contains("得点とオプション", Play(Click(720, 570) + "show"));
		Assert.Contains("遊び方", Play(Click(70, 570) + "show"));
		tempShown = Play(Click(400, 570) + "wait 0.2; show");
		// Once help is closed, no backdrop is drawn, and the menu opens again on the cube.
		Assert.DoesNotContain("HelpBackdrop", tempShown);
		Assert.Contains("button \"ゲームの説明\"", Play("mouse 48 30; wait 0.1; show"));
	}

	[Fact]
	public void QuitSpinsTheCubeDownSavesAndEnds() {
		Play("wait 0.2");
		File.Delete(Prefs);
		// Half a second after quit is chosen, the program is still running while the cube spins
		// down.
		Assert.DoesNotContain("quit", Play(Menu(145) + "wait 0.5"));
		string tempEnd = Play("wait 3; show");
		// Once the game quits, Run stops reading, so the show in the same Play never runs and no
		// label is printed.
		Assert.StartsWith("quit", tempEnd);
		Assert.DoesNotContain("label", tempEnd);
		// The file was deleted before quitting, so it exists only because quitting saved it.
		Assert.True(File.Exists(Prefs));
	}

	[Fact]
	public void BallColourStepsWrapsDropsAPreviewAndIsRemembered() {
		// One step up from the first colour gives green, and a green ball is dropped as a preview.
		Assert.Contains("object GreenBall(Clone)", Play("wait 0.2; axis SwitchBallColor 1; wait 0.2; show"));
		Assert.Null(Find("BlueBall(Clone)"));
		// Setting the axis back to 0 for a frame between steps lets each step count on its own:
		// one step down from green gives red.
		Assert.Contains("object RedBall(Clone)", Play("axis SwitchBallColor 0; wait 0.04; axis SwitchBallColor -1; wait 0.04; show"));
		// Another step down from red wraps around to blue.
		Assert.Contains("texture Blue", Play("axis SwitchBallColor 0; wait 0.04; axis SwitchBallColor -1; wait 0.04; show"));
		Play("axis SwitchBallColor 0; button Void 1; wait 0.04; axis SwitchBallColor 1; wait 0.04");
		// The choice is stored under BallColor as 2, and after a rebuild the next throw uses a
		// blue ball.
		Assert.Equal(2, PlayerPrefs.GetInt("BallColor", 0));
		PlayerPrefs.Save();
		Scene.Build();
		Assert.Contains("object BlueBall(Clone)", Play("wait 0.2; " + Throw(0.2f) + "show"));
		// A stored 7, out of range, also gives a blue ball.
		File.WriteAllText(Prefs, "int\tBallColor\t7");
		Scene.Build();
		Assert.Contains("object BlueBall(Clone)", Play("wait 0.2; " + Throw(0.2f) + "show"));
	}

	[Fact]
	public void TargetSkinsComeFromSupplementAndAreRemembered() {
		// With no Supplement folder, switching the target brings up no dummy target.
		Assert.DoesNotContain("DummyTarget", Play("wait 0.2; axis SwitchTarget 1; wait 0.1; show"));
		Directory.CreateDirectory("Supplement");
		// Two images and one text file: only the images become skins, alongside the built-in
		// GameTarget.
		foreach (string tempFile in new[] { "a.png", "b.jpg", "c.txt" }) File.WriteAllText(Path.Combine("Supplement", tempFile), string.Empty);
		Scene.Build();
		Play("wait 0.2");
		// Three steps, each followed by axis 0 so that the next step counts, visit every skin
		// once.
		string[] tempWorn = Enumerable.Range(0, 3).Select(i => Worn(Play("axis SwitchTarget 1; wait 0.04; show; axis SwitchTarget 0; wait 0.04"))).ToArray();
		Assert.Equal(new[] { "a.png", "b.jpg", "GameTarget" }, tempWorn.OrderBy(tempName => tempName));
		Assert.Equal("GameTarget", tempWorn[2]);
		// One step back returns to the second skin, which is then saved as TargetFilename and worn
		// by the real target in the next round.
		Assert.Equal(tempWorn[1], Worn(Play("axis SwitchTarget -1; wait 0.04; show")));
		Assert.Equal(tempWorn[1], PlayerPrefs.GetString("TargetFilename", string.Empty));
		PlayerPrefs.Save();
		Scene.Build();
		// 400,395 is where the target at its first level appears on screen.
		Assert.Contains("object GameTarget(Clone) at 400,395 texture " + tempWorn[1], Play("wait 0.2; " + Menu(75) + "wait 4; show"));
	}

	[Fact]
	public void CatcherAndCleanerRemoveWhatEntersAndWallsSoundForFastBallsAndFragments() {
		GameObject tempTemplate = Find("Launcher").GetComponent<LauncherAction>().itsGameBalls[0];
		// Copies the ball template at a point, with a set velocity and no gravity, so it moves in
		// a straight line; the name is what Find and the output show.
		Func<Vector3, Vector3, string, GameObject> tempDrop = (thePosition, theVelocity, theName) => {
			GameObject tempBall = (GameObject)UnityEngine.Object.Instantiate(tempTemplate, thePosition, Quaternion.identity);
			tempBall.name = theName;
			tempBall.rigidbody.isKinematic = false;
			tempBall.rigidbody.useGravity = false;
			tempBall.rigidbody.velocity = theVelocity;
			return tempBall;
		};
		// Moving forward from z 3.3, the ball enters the catcher, which removes it and leaves a
		// ball effect.
		tempDrop(new Vector3(0, 1, 3.3f), new Vector3(0, 0, 5), "Caught");
		Assert.Contains("object BallEffect(Clone)", Play("wait 0.1; show"));
		Assert.Null(Find("Caught"));
		// Falling from y -2.9, the untagged copy reaches the cleaner and is removed.
		tempDrop(new Vector3(0, -2.9f, 0), new Vector3(0, -5, 0), "Fragment").tag = "Untagged";
		Play("wait 0.1");
		Assert.Null(Find("Fragment"));
		// Fast ball, fast fragment, slow ball, fast other: only the first two sound
		tempDrop(new Vector3(-2, 0.1f, 0), new Vector3(0, -2, 0), "Ball");
		tempDrop(new Vector3(-1, 0.1f, 0), new Vector3(0, -2, 0), "Fragment").tag = "Untagged";
		// Falling at 0.9 rather than 2, this ball is too slow to make the wall sound.
		tempDrop(new Vector3(1, 0.1f, 0), new Vector3(0, -0.9f, 0), "Slow");
		tempDrop(new Vector3(2, 0.1f, 0), new Vector3(0, -2, 0), "Other").tag = "Untagged";
		string tempHeard = Play("wait 0.3");
		// Only two lines: the ball at volume 0.60 and the fragment at 0.40, each at its own x,
		// with y near 0 where it met the wall.
		Assert.Matches("^sound WallBall at \\(-2\\.00, -?0\\.0[0-9], 0\\.00\\) volume 0\\.60\nsound WallFragment at \\(-1\\.00, -?0\\.0[0-9], 0\\.00\\) volume 0\\.40\n$", tempHeard);
	}

	[Fact]
	public void GuiFollowsTheScreenSize() {
		// The waits let the GUI follow the new size before anything is shown.
		Play("wait 0.2; size 1600 1200; wait 0.04");
		string tempShown = Play("mouse 96 60; wait 0.1; show");
		// At twice 800 x 600, every position and size doubles, so 10,575 becomes 20,1150; on a
		// 1000 x 600 screen the scale stays 1 and the 800-wide layout is centred, so (1000 - 800)
		// / 2 = 100 is added to x and 10 becomes 110.
		Assert.Contains("label \"Ver. 1.00\" at 20,1150 400x40", tempShown);
		// The pointer at 96,60 is the cube's point 48,30, doubled.
		Assert.Contains("button \"ゲームの説明\" at 88,192 240x60", tempShown);
		Assert.Contains("HelpBackdrop\" at 18,14 1564x1172", Play(Click(200, 200) + "wait 0.2; show"));
		// A wider screen: the layout keeps its height and stands in the middle
		Assert.Contains("label \"Ver. 1.00\" at 110,575 200x20", Play("size 1000 600; wait 0.04; show"));
	}
}
