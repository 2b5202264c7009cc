/********************************************************************
MenuAction.cs
タイトルメニュー 制御スクリプト
********************************************************************/

using UnityEngine;

/// <summary>
/// Closes itself once itsHoldTime seconds pass with no hover over its collider, a button or the
/// volume area. Any hover pushes the deadline forward. CloseMenu writes the volume to PlayerPrefs
/// only if the slider was moved during this menu's lifetime.
/// </summary>
[System.Serializable]
public class MenuAction : MonoBehaviour {
	////////////////////
	// パブリック変数 //
	////////////////////
	// メニュー表示時間
	public float itsHoldTime;
	// 音量表示アイコンテクスチャ
	public Texture2D[] itsVolumePicture;
	// GUIスタイル
	public GUIStyle itsButtonStyle;
	public GUIStyle itsMessageStyle;
	// 制御オブジェクト参照
	public static GameWorldController itsGameController;

	////////////////////////
	// プライベート変数 //
	////////////////////////
	// メッセージ消去時刻
	private float itsCloseTime;
	// 音量レベル
	private float itsVolumeLevel;
	// 音量保存フラグ
	private bool itsPrefsFlag;
	// GUIマトリックス初期化用
	private Matrix4x4 itsGuiMatrix;


	////////////////////
	// Startメソッド //
	////////////////////
	public void Start() {
		// ゲーム進行制御オブジェクト参照取得
		if (!itsGameController)
			itsGameController = (GameWorldController)GameObject
				.Find("MasterControll").GetComponent(typeof(GameWorldController));
		// タイマーをセットする
		ResetTimer();
		// 音量を取得する
		itsVolumeLevel = PlayerPrefs.GetFloat("SoundVolumeLevel", 0.8f);
		// 音量保存フラグ
		itsPrefsFlag = false;

		// GUIマトリックス初期化
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}
	//////////////////
	// Updateメソッド //
	//////////////////
	public void Update() {
		// itsCloseTime only moves forward through ResetTimer, which is called from OnMouseOver and
		// from the tooltip checks in OnGUI. For example, with itsHoldTime 5 and a last hover at t
		// = 12, the menu closes on the first frame after t = 17.
		if (Time.time > itsCloseTime) {
			// メニューを閉じる
			CloseMenu();
		}
	}
	////////////////////////
	// メニューを閉じる //
	////////////////////////
	private void CloseMenu() {
		// 音量保存フラグが立っていたら
		if (itsPrefsFlag) {
			// 音量保存
			PlayerPrefs.SetFloat("SoundVolumeLevel", itsVolumeLevel);
			// This is reached only when itsPrefsFlag was set by a slider change, so opening and
			// closing the menu without touching the volume writes nothing.
			PlayerPrefs.Save();
		}
		// 本体オブジェクトを消去する
		Destroy(this.gameObject);
	}
	////////////////////////
	// 本体オブジェクト上にマウスが来た //
	////////////////////////
	public void OnMouseOver() {
		// タイマーをリセットする
		ResetTimer();
	}
	//////////////////
	// OnGUIメソッド //
	//////////////////
	public void OnGUI() {
		float tempVolume;	// GUI音量スライダ取得用
		// GUI.matrix is global GUI state shared by every OnGUI caller, so it is set again on each
		// call. ChangeGuiMatrix can replace the stored value later.
		GUI.matrix = itsGuiMatrix;
		// Every rect until EndGroup is relative to this 120×120 group. The three 30-high buttons
		// sit at y 0, 35 and 70, and the volume row sits at 105.
		GUI.BeginGroup(new Rect(44f, 61f, 120f, 120f));
		// ゲームスタートボタン
		if (GUI.Button(new Rect(0f, 0f, 120f, 30f),
										new GUIContent("ゲームを開始", "StartButton"),
										itsButtonStyle)) {
			// ゲーム進行制御オブジェクトにゲーム開始を伝える
			itsGameController.GameStart();
			// Destroy takes effect after the current frame, so the rest of this OnGUI pass still
			// runs after CloseMenu.
			CloseMenu();
		}
		// ゲーム説明
		if (GUI.Button(new Rect(0f, 35f, 120f, 30f),
										new GUIContent("ゲームの説明", "HelpButton"),
										itsButtonStyle)) {
			// ゲーム進行制御オブジェクトにゲーム説明を伝える
			itsGameController.GameHelp();
			CloseMenu();
		}
		// ゲーム終了とオプション
		bool isFixedScreen = (Application.isWebPlayer || Application.isEditor);
		// WEBプレイヤー版は終了ボタンを使用禁止
		GUI.enabled = !isFixedScreen;
		// ゲーム終了ボタン
		if (GUI.Button(new Rect(0f, 70f, 120f, 30f),
										new GUIContent("終了", "QuitButton"),
										itsButtonStyle)) {
			// ゲーム進行制御オブジェクトに終了を伝える
			itsGameController.GameQuit();
			// This can only be reached outside the web player and the editor, because GUI.enabled
			// was cleared for the button in those cases.
			CloseMenu();
		}
		// GUI復帰
		GUI.enabled = true;
		// 音量スライダー関連
		// ラベル
		GUI.Label(new Rect(0f, 105f, 120f, 15f),
							new GUIContent(string.Empty, "SoundArea"));
		// スライダスイッチ
		tempVolume = GUI.HorizontalSlider(new Rect(20f, 108f, 100f, 12f),
															itsVolumeLevel, 0f, 1f);
		// 以前の値と異なったら
		if (tempVolume != itsVolumeLevel) {
			// 新たな音量を反映
			itsVolumeLevel = tempVolume;
			// 音量設定
			AudioListener.volume = itsVolumeLevel;
			// 音量保存フラグを立てる
			itsPrefsFlag = true;
		}
		// 音量アイコン更新
		if (itsVolumeLevel < 0.35f) {
			// The icon is chosen by thresholds: below 0.01 gives index 0, below 0.35 gives 1,
			// below 0.7 gives 2, otherwise 3. The default of 0.8 shows index 3. itsVolumePicture
			// needs at least four entries.
			if (itsVolumeLevel < 0.01f) {
				GUI.DrawTexture(new Rect(3f, 106f, 14f, 14f), itsVolumePicture[0]);
			} else {
				GUI.DrawTexture(new Rect(3f, 106f, 14f, 14f),itsVolumePicture[1]);
			}
		} else {
			if (itsVolumeLevel < 0.7f) {
				GUI.DrawTexture(new Rect(3f, 106f, 14f, 14f),itsVolumePicture[2]);
			} else {
				GUI.DrawTexture(new Rect(3f, 106f, 14f, 14f),itsVolumePicture[3]);
			}
		}
		// GUI.tooltip holds the tooltip of the control under the mouse. The tooltip strings given
		// in the GUIContent above therefore serve as hover tests for each control.
		GUI.EndGroup();
		// マウスがボタンの上に来たら、タイマーをリセットする
		if (GUI.tooltip == "StartButton") {
			ResetTimer();
		}
		if (GUI.tooltip == "HelpButton") {
			ResetTimer();
		}
		if (GUI.tooltip == "QuitButton") {
			// WebPlayer版なら
			if (Application.isWebPlayer || Application.isEditor) {
				// The hint is drawn outside the group, in matrix coordinates. It appears only
				// while the pointer rests on the disabled quit button.
				GUI.Label(new Rect(185f,133f,600f,30f),
									"WebPlayer版を終了するには、単にページを閉じてください。",
									itsMessageStyle);
			}
			ResetTimer();
		}
		if (GUI.tooltip == "SoundArea") {
			ResetTimer();
		}
	}
	///////////////////////
	// タイマーリセット //
	///////////////////////
	public void ResetTimer() {
		// This is the only place itsCloseTime is written. Time.time plus the hold time gives an
		// absolute deadline that Update compares against.
		itsCloseTime = Time.time + itsHoldTime;
	}
	///////////////////////////
	// GuiMatrix座標変更 //
	///////////////////////////
	public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
		// スクリーンサイズが変更されたら、メッセージの位置を再調整する
		itsGuiMatrix = theGuiMatrix;
	}
}
