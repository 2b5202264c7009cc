/*
 * Spins a cube whose x position shows the time left in a round, and draws the whole-second
 * countdown above it. After a 0.3 s delay Start ramps the spin up. SeekPosX glides to an x
 * position and SpinDownSequence stops the spin; the caller runs both as coroutines. MovePosX is
 * called each frame to jump to an x position and set the label value. Update reads the spin rate
 * and seek speed that these methods write, and the countdown is shown only when MovePosX has
 * passed zero or more.
 */
using System;
using System.Collections;

[Serializable]
public class CubeMotor : UnityEngine.MonoBehaviour
{
    public UnityEngine.GUIStyle itsTimeStyle;
    private UnityEngine.Transform itsTransform;
    private UnityEngine.Camera itsMainCamera;
    private float itsBasePosX;
    private float itsTargetPosX;
    private float itsSeekSpeed;
    private bool isSeeking;
    private int itsRemainTime;
    private float itsTurnSpeed;
    private UnityEngine.Matrix4x4 itsGuiMatrix;

    public CubeMotor()
    {
    }

    public virtual void Awake()
    {
        itsTransform = transform;
        itsBasePosX = itsTransform.position.x;
        isSeeking = false;
        // A value of -1 hides the countdown label, because OnGUI draws only when this is zero or
        // more.
        itsRemainTime = -1;
        itsTurnSpeed = 0;
    }

    public virtual IEnumerator Start()
    {
        itsMainCamera = UnityEngine.Camera.main;
        itsGuiMatrix = ScreenManager.GetGuiMatrix(UnityEngine.Vector2.zero, 1, 0);
        yield return new UnityEngine.WaitForSeconds(0.3f);
        // Speed rises by 180 degrees per second each second, so it reaches full speed in about one
        // second and is then set to exactly 180.
        while (itsTurnSpeed < 180)
        {
            yield return null;
            itsTurnSpeed += 180 * UnityEngine.Time.deltaTime;
        }
        itsTurnSpeed = 180;
    }

    public virtual void Update()
    {
        itsTransform.RotateAround(itsTransform.position, UnityEngine.Vector3.up, itsTurnSpeed * UnityEngine.Time.deltaTime);
        if (isSeeking) itsTransform.Translate(UnityEngine.Vector3.right * itsSeekSpeed * UnityEngine.Time.deltaTime, UnityEngine.Space.World);
    }

    public virtual void OnGUI()
    {
        if (0 <= itsRemainTime)
        {
            UnityEngine.GUI.matrix = itsGuiMatrix;
            // Viewport x, which runs from 0 to 1, times 800 maps the cube's screen position into
            // GUI space, and the label sits 15 to its right.
            UnityEngine.GUI.Label(new UnityEngine.Rect(itsMainCamera.WorldToViewportPoint(itsTransform.position).x * 800f + 15, 43, 15, 15), itsRemainTime.ToString(), itsTimeStyle);
        }
    }

    public virtual IEnumerator SeekPosX(float theRate)
    {
        // A rate of 1 targets 3 units right of the start x, and a rate of 0 targets the start x
        // itself.
        itsTargetPosX = itsBasePosX + 3 * theRate;
        itsSeekSpeed = 0 >= itsTargetPosX - transform.position.x ? -1 : 1;
        isSeeking = true;
        while (0.04f < (itsTargetPosX - itsTransform.position.x) / itsSeekSpeed) yield return new UnityEngine.WaitForSeconds(0.1f);
        // The loop ends once the distance left divided by the signed 1 unit/s speed, which is the
        // seconds still to travel, is 0.04 or less. The snap then removes any overshoot from the
        // 0.1 s polling.
        isSeeking = false;
        itsTransform.position = new UnityEngine.Vector3(itsTargetPosX, itsTransform.position.y, itsTransform.position.z);
    }

    public virtual void MovePosX(float theRate, int theRemainTime)
    {
        itsRemainTime = theRemainTime;
        itsTransform.position = new UnityEngine.Vector3(itsBasePosX + 3 * theRate, itsTransform.position.y, itsTransform.position.z);
    }

    public virtual IEnumerator SpinDownSequence()
    {
        while (itsTurnSpeed < 180) yield return null;
        // The wait before this loop lets the start-up ramp finish first. Speed then drops by 180
        // per second until it reaches zero.
        while (0 < itsTurnSpeed)
        {
            yield return null;
            itsTurnSpeed -= 180 * UnityEngine.Time.deltaTime;
        }
        itsTurnSpeed = 0;
        yield return null;
    }

    public virtual void ChangeGuiMatrix(UnityEngine.Matrix4x4 theGuiMatrix)
    {
        itsGuiMatrix = theGuiMatrix;
    }

    public virtual void Main()
    {
    }
}
