/*
 * Draws a paged help screen while the help camera is enabled, one text asset per page, with first,
 * previous, next, last and close buttons. Closing disables the camera, which is the signal the
 * game controller polls for before it returns to the menu.
 */
using System;

[Serializable]
public class HelpAction : UnityEngine.MonoBehaviour
{
    public UnityEngine.TextAsset[] itsHelpTexts;
    public UnityEngine.Texture itsBackdrop;
    public UnityEngine.GUIStyle itsTextStyle;
    public UnityEngine.GUIStyle itsButtonStyle;
    private UnityEngine.GameObject itsCamera;
    private int itsCurrentPage;
    private UnityEngine.Matrix4x4 itsGuiMatrix;

    public HelpAction()
    {
    }

    public virtual void Awake()
    {
        itsCurrentPage = 0;
    }

    public virtual void Start()
    {
        itsCamera = UnityEngine.GameObject.Find("HelpCamera");
        itsGuiMatrix = ScreenManager.GetGuiMatrix(UnityEngine.Vector2.zero, 1, 0);
    }

    public virtual void OnGUI()
    {
        // The enabled state of the camera is the only switch for this screen.
        if (itsCamera.camera.enabled)
        {
            UnityEngine.GUI.matrix = itsGuiMatrix;
            UnityEngine.GUI.depth = 0;
            // Rects inside this group are offset by its corner at (9, 7).
            UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(9, 7, 782, 586), string.Empty);
            UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, 782, 586), itsBackdrop);
            UnityEngine.GUI.Label(new UnityEngine.Rect(10, 10, 762, 536), itsHelpTexts[itsCurrentPage].text, itsTextStyle);
            // Back buttons appear only after the first page and forward buttons only before the
            // last. This keeps itsCurrentPage within 0 to Length minus 1.
            if (0 < itsCurrentPage)
            {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(10, 546, 120, 30), "最初のページ", itsButtonStyle)) itsCurrentPage = 0;
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(150, 546, 120, 30), "前のページ", itsButtonStyle)) itsCurrentPage = itsCurrentPage - 1;
            }
            if (itsCurrentPage < itsHelpTexts.Length - 1)
            {
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(512, 546, 120, 30), "次のページ", itsButtonStyle)) itsCurrentPage = itsCurrentPage + 1;
                if (UnityEngine.GUI.Button(new UnityEngine.Rect(652, 546, 120, 30), "最後のページ", itsButtonStyle)) itsCurrentPage = itsHelpTexts.Length - 1;
            }
            // Disabling the camera hides this screen from the next frame on and ends the game
            // controller's help wait.
            if (UnityEngine.GUI.Button(new UnityEngine.Rect(290, 546, 202, 30), "閉じる", itsButtonStyle)) itsCamera.camera.enabled = false;
            UnityEngine.GUI.EndGroup();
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
