/********************************************************************
ScreenManager.cs
画面サイズ対応 GUIマトリックス管理スクリプト
********************************************************************/

using UnityEngine;

/// <summary>
/// Fits the 800x600 GUI layout to the screen. When the screen size changes, the new matrix is handed
/// to every scene object's ChangeGuiMatrix.
/// </summary>
[System.Serializable]
public class ScreenManager : MonoBehaviour {
	////////////////////////
	// プライベート変数 //
	////////////////////////
	// 前回の画面サイズ
	private int itsScreenWidth;
	private int itsScreenHeight;

	/////////////////////
	// Startメソッド //
	/////////////////////
	public void Start() {
		itsScreenWidth = Screen.width;
		itsScreenHeight = Screen.height;
	}
	//////////////////
	// Updateメソッド //
	//////////////////
	public void Update() {
		Matrix4x4 tempMatrix;
		// 画面サイズが変わったら
		if ((itsScreenWidth != Screen.width) || (itsScreenHeight != Screen.height)) {
			itsScreenWidth = Screen.width;
			itsScreenHeight = Screen.height;
			// 全オブジェクトに新しいGUIマトリックスを渡す
			tempMatrix = GetGuiMatrix(Vector2.zero, 1, 0);
			foreach (GameObject tempObject in FindObjectsOfType(typeof(GameObject))) {
				tempObject.SendMessage("ChangeGuiMatrix", tempMatrix, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	///////////////////////////
	// GUIマトリックスを作る //
	///////////////////////////
	public static Matrix4x4 GetGuiMatrix(Vector2 theOffset, float theScale, float theAngle) {
		// 800x600 が画面に収まる倍率
		float tempFit = Mathf.Min(Screen.width / 800f, Screen.height / 600f);
		// 中央寄せしてから、オフセットを加える
		Vector3 tempPosition = new Vector3((Screen.width - 800f * tempFit) / 2 + theOffset.x, (Screen.height - 600f * tempFit) / 2 + theOffset.y, 0);
		// 拡大と回転
		return Matrix4x4.TRS(tempPosition, Quaternion.Euler(0, 0, theAngle), Vector3.one * (tempFit * theScale));
	}
}
