/*
 * Lets the player fire balls. A press on this object spawns the chosen ball prefab at the hit
 * point, and the release applies an impulse aimed by the ball's x offset from the camera, with
 * lift growing with hold time. Pushing the color axis cycles through the prefabs, drops a preview
 * ball with a small upward kick, and saves the choice in PlayerPrefs. Two hints are shown: the
 * first until the first click or 60 seconds, the second for 2 s after that click. Each fades over
 * 10 seconds.
 */
using System;

[Serializable]
public class LauncherAction : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject[] itsGameBalls;
    public UnityEngine.GUIStyle itsMessageStyle;
    private int itsBallIndex;
    private UnityEngine.GameObject itsHoldBall;
    private float itsHoldTime;
    private int itsMessagePhase;
    private float itsMessageTime;
    /// <summary>
    /// Holds 1 or -1 after a switch until the axis returns inside ±0.1, so one push changes the
    /// color only once.
    /// </summary>
    private int itsBallColorKey;
    private UnityEngine.Matrix4x4 itsGuiMatrix;

    public LauncherAction()
    {
    }

    public virtual void Awake()
    {
        itsBallIndex = 0;
        itsHoldBall = null;
        itsHoldTime = 0;
        itsMessagePhase = 0;
        itsMessageTime = UnityEngine.Time.time + 60;
        itsBallColorKey = 0;
    }

    public virtual void Start()
    {
        // Clamped so that a saved index larger than the prefab list cannot index past its end.
        itsBallIndex = UnityEngine.Mathf.Min(UnityEngine.PlayerPrefs.GetInt("BallColor", 0), itsGameBalls.Length - 1);
        itsGuiMatrix = ScreenManager.GetGuiMatrix(UnityEngine.Vector2.zero, 1, 0);
    }

    public virtual void Update()
    {
        UnityEngine.GameObject theBall = null;
        // While the Void button is held the axis reads as 0, so no switch happens.
        float theAxisV = !UnityEngine.Input.GetButton("Void") ? UnityEngine.Input.GetAxis("SwitchBallColor") : 0;
        switch (itsBallColorKey)
        {
        case 1:
            if (!(theAxisV >= 0.1f)) itsBallColorKey = 0;
            break;
        case -1:
            if (!(-0.1f >= theAxisV)) itsBallColorKey = 0;
            break;
        default:
            // A switch fires only beyond ±0.9, and the release limit of 0.1 keeps a held push from
            // repeating.
            if (!(0.9f >= UnityEngine.Mathf.Abs(theAxisV)))
            {
                if (!(0 >= theAxisV))
                {
                    // The index wraps: next from the last prefab goes to 0, and previous from 0
                    // goes to the last.
                    itsBallIndex = itsBallIndex >= itsGameBalls.Length - 1 ? 0 : itsBallIndex + 1;
                    itsBallColorKey = 1;
                }
                else
                {
                    itsBallIndex = 0 >= itsBallIndex ? itsGameBalls.Length - 1 : itsBallIndex - 1;
                    itsBallColorKey = -1;
                }
                theBall = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(itsGameBalls[itsBallIndex], new UnityEngine.Vector3(-0.55f, 0.1f, -0.5f), UnityEngine.Quaternion.identity);
                theBall.rigidbody.useGravity = true;
                theBall.rigidbody.isKinematic = false;
                theBall.rigidbody.AddForce(UnityEngine.Vector3.up * 2.5f, UnityEngine.ForceMode.Impulse);
                UnityEngine.PlayerPrefs.SetInt("BallColor", itsBallIndex);
            }
            break;
        }
        // Alpha fades over the 10 s after itsMessageTime, so 4 s past gives 0.6. After that, phase
        // 2 stops drawing both hints.
        if (itsMessagePhase < 2 && !(itsMessageTime >= UnityEngine.Time.time)) if (!(UnityEngine.Time.time - itsMessageTime >= 10))
        {
            float theAlpha = (10 - (UnityEngine.Time.time - itsMessageTime)) / 10;
            UnityEngine.Color theColor = itsMessageStyle.normal.textColor;
            theColor.a = theAlpha;
            itsMessageStyle.normal.textColor = theColor;
        }
        else itsMessagePhase = 2;
    }

    public virtual void OnMouseDown()
    {
        UnityEngine.RaycastHit theHit;
        if (UnityEngine.Physics.Raycast(UnityEngine.Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition), out theHit))
        {
            itsHoldBall = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(itsGameBalls[itsBallIndex], theHit.point + new UnityEngine.Vector3(0, 0, 0.051f), UnityEngine.Quaternion.identity);
            itsHoldTime = UnityEngine.Time.time;
        }
        if (itsMessagePhase == 0)
        {
            itsMessagePhase = 1;
            // The first click only shortens the wait if the first hint has not started fading;
            // once fading has begun, the fade carries on.
            if (!(UnityEngine.Time.time >= itsMessageTime)) itsMessageTime = UnityEngine.Time.time + 2;
        }
    }

    public virtual void OnMouseUp()
    {
        float theX = 0f;
        float theLift = 0f;
        if (itsHoldBall)
        {
            // The sideways aim is six times the ball's offset from the camera's x, and lift is
            // capped at 0.5 after a 1 s hold. A 0.4 s hold at 0.1 right of the camera gives an
            // impulse of (0.6, 0.2, 1) times 10.
            theX = (itsHoldBall.transform.position.x - UnityEngine.Camera.main.transform.position.x) * 6;
            theLift = UnityEngine.Mathf.Min(UnityEngine.Time.time - itsHoldTime, 1) * 0.5f;
            itsHoldBall.rigidbody.isKinematic = false;
            itsHoldBall.rigidbody.AddForce(new UnityEngine.Vector3(theX, theLift, 1) * 10, UnityEngine.ForceMode.Impulse);
            itsHoldBall.rigidbody.useGravity = true;
            itsHoldBall = null;
            itsHoldTime = 0;
        }
    }

    public virtual void OnGUI()
    {
        if (itsMessagePhase < 2)
        {
            UnityEngine.GUI.matrix = itsGuiMatrix;
            if (itsMessagePhase == 0) UnityEngine.GUI.Label(new UnityEngine.Rect(290, 480, 250, 60), "ここをクリックして\nボールを発射します。", itsMessageStyle); else UnityEngine.GUI.Label(new UnityEngine.Rect(290, 480, 250, 60), "長く押していると\n遠くへ飛びます。", itsMessageStyle);
        }
    }

    public virtual void ChangeGuiMatrix(UnityEngine.Matrix4x4 theGuiMatrix)
    {
        itsGuiMatrix = theGuiMatrix;
    }

    public virtual void Main()
    {
    }
}
