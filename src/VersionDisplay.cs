/********************************************************************
VersionDisplay.cs
バージョン表示用スクリプト
********************************************************************/

using UnityEngine;

/// <summary>
/// Draws the text of itsVersionText with itsVersionStyle through a replaceable GUI matrix. The text
/// is read once in Start.
/// </summary>
[System.Serializable]
public class VersionDisplay : MonoBehaviour {
	////////////////////
	// パブリック変数 //
	////////////////////
	public TextAsset itsVersionText;
	//テクスト描画用GUIスタイル
	public GUIStyle itsVersionStyle;

	////////////////////////
	// プライベート変数 //
	////////////////////////
	// バージョン情報
	private string itsVersionString;
	// バージョン配置座標
	private Rect itsVersionRect;
	// GUIマトリックス初期化用
	private Matrix4x4 itsGuiMatrix;

	
	/////////////////////
	// Startメソッド //
	/////////////////////
	public void Start() {
		// 保存用のバージョン情報取得
		itsVersionString = itsVersionText.text;
		// バージョン配置座標
		itsVersionRect = new Rect(10f, 575f, 200, 20);
		// GUIマトリックス初期化
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}

	/////////////////////
	// OnGUIメソッド //
	/////////////////////
	public void OnGUI() {
		// The matrix is set on each call because GUI.matrix is shared global state. The rect (10,
		// 575) is in the matrix's coordinates, not raw screen pixels.
		GUI.matrix = itsGuiMatrix;
		GUI.Label(itsVersionRect, itsVersionString, itsVersionStyle);
	}
	///////////////////////////
	// GuiMatrix座標変更 //
	///////////////////////////
	public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
		// スクリーンサイズが変更されたら、バージョンの位置を再調整する
		itsGuiMatrix = theGuiMatrix;
	}
}
