/*
 * Runs the game's top-level loop as a coroutine. It waits in a menu state until a button sets a
 * command, then plays a 90-second round, shows help, or spins the cube down and quits. GameStart,
 * GameHelp and GameQuit only act while the menu is waiting, and TargetHit sets the hit flag.
 * During a round a timing coroutine counts down and moves the CubeMotor each frame. Meanwhile the
 * target loop raises or lowers difficulty after each hit or miss.
 */
using System;
using System.Collections;

[Serializable]
public class GameWorldController : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject itsMenuPlane;
    public UnityEngine.GameObject itsGameTarget;
    public UnityEngine.GameObject itsStartPlane;
    public UnityEngine.GameObject itsEndPlane;
    public UnityEngine.GUIStyle itsMessageStyle;
    private UnityEngine.Renderer itsRenderer;
    private ScoreManager itsScoreManager;
    private CubeMotor itsCubeMotor;
    private UnityEngine.GameObject itsMenu;
    /// <summary>
    /// Holds -1 before the first menu and 0 while the menu waits; 1 starts a round, 8 shows help
    /// and 9 quits. Start keeps looping until the value reaches 9 or more.
    /// </summary>
    private int itsMenuCommand;
    private float itsRemainTime;
    private float itsEndTime;
    private bool itsHitFlag;
    private bool itsMessageFlag;
    private float itsMessageTime;
    private UnityEngine.GameObject itsHelpCamera;
    private UnityEngine.Matrix4x4 itsGuiMatrix;

    public GameWorldController()
    {
    }

    public virtual void Awake()
    {
        itsRenderer = renderer;
        itsScoreManager = (ScoreManager)GetComponent(typeof(ScoreManager));
        itsCubeMotor = (CubeMotor)GetComponent(typeof(CubeMotor));
        itsMenu = null;
        itsMenuCommand = -1;
        itsRemainTime = 0;
        itsEndTime = 0;
        itsMessageFlag = false;
        itsMessageTime = 0;
    }

    public virtual IEnumerator Start()
    {
        itsHelpCamera = UnityEngine.GameObject.Find("HelpCamera");
        useGUILayout = false;
        UnityEngine.Shader.WarmupAllShaders();
        if (!UnityEngine.PlayerPrefs.HasKey("SoundVolumeLevel"))
        {
            UnityEngine.PlayerPrefs.SetFloat("SoundVolumeLevel", 0.8f);
            UnityEngine.PlayerPrefs.Save();
        }
        UnityEngine.AudioListener.volume = UnityEngine.PlayerPrefs.GetFloat("SoundVolumeLevel");
        itsGuiMatrix = ScreenManager.GetGuiMatrix(UnityEngine.Vector2.zero, 1, 0);
        yield return new UnityEngine.WaitForSeconds(0.1f);
        itsMessageFlag = true;
        itsMessageTime = UnityEngine.Time.time + 20;
        while (itsMenuCommand < 9)
        {
            yield return StartCoroutine(GameMenu());
            switch (itsMenuCommand)
            {
            case 1:
                itsRenderer.material.color = new UnityEngine.Color(1, 0.8f, 0.8f, 1);
                UnityEngine.Object.Instantiate(itsStartPlane);
                // The round starts only after the cube has glided to the full-time position, which
                // is rate 1.
                yield return itsCubeMotor.StartCoroutine(itsCubeMotor.SeekPosX(1));
                itsRenderer.material.color = new UnityEngine.Color(1, 0.6f, 0.6f, 1);
                yield return StartCoroutine(GameSequence());
                itsRenderer.material.color = new UnityEngine.Color(0.8f, 0.8f, 0.8f, 1);
                UnityEngine.Object.Instantiate(itsEndPlane);
                // Snaps the cube back to its base x and passes -1, which hides its countdown
                // label.
                itsCubeMotor.MovePosX(0, -1);
                break;
            case 8:
                yield return StartCoroutine(HelpSequence());
                break;
            default:
                break;
            }
        }
        itsRenderer.material.color = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1);
        yield return itsCubeMotor.StartCoroutine(itsCubeMotor.SpinDownSequence());
        UnityEngine.Application.Quit();
    }

    public virtual void Update()
    {
        // Alpha falls linearly from 1 to 0 during the second after itsMessageTime, so 0.25 s past
        // gives 0.75. After that second the hint is switched off.
        if (itsMessageFlag && !(itsMessageTime >= UnityEngine.Time.time)) if (!(UnityEngine.Time.time - itsMessageTime >= 1f))
        {
            float theAlpha = 1 - (UnityEngine.Time.time - itsMessageTime);
            UnityEngine.Color theColor = itsMessageStyle.normal.textColor;
            theColor.a = theAlpha;
            itsMessageStyle.normal.textColor = theColor;
        }
        else itsMessageFlag = false;
    }

    public virtual void OnMouseOver()
    {
        // Mouse-over acts only while the menu is waiting. The first hover creates the menu plane,
        // and later hovers reset its timer instead of creating another.
        if (itsMenuCommand == 0) if (itsMenu) ((MenuAction)itsMenu.GetComponent(typeof(MenuAction))).ResetTimer(); else itsMenu = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(itsMenuPlane);
        // Hovering while the hint is still on its timer moves the fade start to now, so the hint
        // fades out at once.
        if (itsMessageFlag && !(UnityEngine.Time.time >= itsMessageTime)) itsMessageTime = UnityEngine.Time.time;
    }

    public virtual void OnGUI()
    {
        if (itsMessageFlag)
        {
            UnityEngine.GUI.matrix = itsGuiMatrix;
            UnityEngine.GUI.Label(new UnityEngine.Rect(70, 17, 700, 30), "←ここにマウスポインタを合わせるとメニューが表示されます。", itsMessageStyle);
        }
    }

    public virtual void GameStart()
    {
        // Each command is accepted only while GameMenu is polling, so clicks during a round or
        // during help are ignored.
        if (itsMenuCommand == 0) itsMenuCommand = 1;
    }

    public virtual void GameHelp()
    {
        if (itsMenuCommand == 0) itsMenuCommand = 8;
    }

    public virtual void GameQuit()
    {
        if (itsMenuCommand == 0) itsMenuCommand = 9;
    }

    private IEnumerator GameMenu()
    {
        itsMenuCommand = 0;
        while (itsMenuCommand == 0) yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    private IEnumerator GameSequence()
    {
        UnityEngine.GameObject theGameTarget = null;
        int theTargetLevel = 1;
        float theTargetSpread = 0;
        itsScoreManager.GameStart();
        itsRemainTime = 90;
        itsEndTime = UnityEngine.Time.time + itsRemainTime;
        StartCoroutine(TimingSequence());
        while (0 < itsRemainTime)
        {
            theGameTarget = StartTarget(theTargetLevel, theTargetSpread);
            // The flag is cleared for each new target; TargetHit sets it if the ball strikes the
            // target before the target is gone.
            itsHitFlag = false;
            while (theGameTarget) yield return new UnityEngine.WaitForSeconds(0.1f);
            yield return new UnityEngine.WaitForSeconds(0.1f);
            if (itsHitFlag)
            {
                // The level goes up on a hit and down on a miss, staying within 1 to 4. Spread
                // grows by 0.1 per target until it reaches 1.
                if (theTargetLevel < 4) theTargetLevel = theTargetLevel + 1;
            }
            else if (1 < theTargetLevel) theTargetLevel = theTargetLevel - 1;
            if (!(theTargetSpread >= 1)) theTargetSpread += 0.1f;
        }
        yield return new UnityEngine.WaitForSeconds(1);
        itsScoreManager.GameEnd();
    }

    private IEnumerator TimingSequence()
    {
        while (0 < itsRemainTime)
        {
            yield return null;
            itsRemainTime = UnityEngine.Mathf.Max(itsEndTime - UnityEngine.Time.time, 0);
            // Time left divided by 90 gives the cube's rate, so 45 s left puts it 1.5 units right
            // of base. The label shows seconds rounded up, so 12.3 shows 13.
            itsCubeMotor.MovePosX(itsRemainTime / 90, (int)UnityEngine.Mathf.Ceil(itsRemainTime));
        }
    }

    public virtual void TargetHit(int theScore)
    {
        itsHitFlag = true;
    }

    private UnityEngine.GameObject StartTarget(int theLevel, float theSpread)
    {
        // The range for the random x widens with level and spread: level 2 at spread 0.5 gives a
        // half-width of 0.9. On the first target spread is 0, so x is 0, and z is the level minus
        // 0.5.
        float theHalfWidth = (theLevel + 1) * 0.6f * theSpread;
        return (UnityEngine.GameObject)UnityEngine.Object.Instantiate(itsGameTarget, new UnityEngine.Vector3(UnityEngine.Random.Range(-theHalfWidth, theHalfWidth), 0.4f, theLevel - 0.5f), UnityEngine.Quaternion.Euler(90, 180, 0));
    }

    private IEnumerator HelpSequence()
    {
        // HelpAction disables this camera when help is closed, which ends the wait below.
        itsHelpCamera.camera.enabled = true;
        while (itsHelpCamera.camera.enabled) yield return new UnityEngine.WaitForSeconds(0.1f);
    }

    public virtual void ChangeGuiMatrix(UnityEngine.Matrix4x4 theGuiMatrix)
    {
        itsGuiMatrix = theGuiMatrix;
    }

    public virtual void Main()
    {
    }
}
