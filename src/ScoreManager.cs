/********************************************************************
ScoreManager.cs
スコア表示 制御スクリプト
********************************************************************/

using UnityEngine;

using System;

/// <summary>
/// itsRecords has six slots. Indices 0–4 hold the persisted top five and slot 5 catches the score
/// pushed off the list. An itsUpdateIndex of 5 means there is no new record to blink.
/// </summary>
[System.Serializable]
public class ScoreManager : MonoBehaviour {
	////////////////////
	// パブリック変数 //
	////////////////////
	// GUIスタイル
	public GUIStyle itsScoreStyle;
	/// <summary>
	/// These styles have their text alpha changed at runtime by Update, which fades the score and
	/// the record list.
	/// </summary>
	public GUIStyle itsRecordStyle;
	public GUIStyle itsTitleStyle;

	////////////////////////
	// プライベート変数 //
	////////////////////////
	// スコア記録格納用
	private int[] itsRecords;
	// スコア更新箇所
	private int itsUpdateIndex;
	// スコア記録格納用
	private int itsCurrentScore;
	// 最後の得点
	private int itsLastHit;
	// ゲーム中フラグ
	private bool isGameBusy;
	// スコアアルファ値格納用
	private float itsScoreAlpha;
	// 履歴アルファ値格納用
	private float itsRecordAlpha;
	// GUIマトリックス初期化用
	private Matrix4x4 itsGuiMatrix;


	////////////////////
	// Awakeメソッド //
	////////////////////
	public void Awake() {
		// スコア記録格納用配列用意
		itsRecords = new int[6];
		// スコア更新箇所
		itsUpdateIndex = 5;
		// スコア記録格納用
		itsCurrentScore = 0;
		// 最後の得点
		itsLastHit = 0;
		// ゲーム中フラグ
		isGameBusy = false;
		// スコアアルファ値格納用
		itsScoreAlpha = 0f;
		// 履歴アルファ値格納用
		itsRecordAlpha = 0f;
	}
	/////////////////////
	// Startメソッド //
	/////////////////////
	public void Start() {
		// ハイスコア記録を記録数分取得する
		itsRecords[0] = (int)PlayerPrefs.GetFloat("HighScore0", 0);
		// Scores are stored as floats in PlayerPrefs and truncated back to int here.
		itsRecords[1] = (int)PlayerPrefs.GetFloat("HighScore1", 0);
		itsRecords[2] = (int)PlayerPrefs.GetFloat("HighScore2", 0);
		itsRecords[3] = (int)PlayerPrefs.GetFloat("HighScore3", 0);
		itsRecords[4] = (int)PlayerPrefs.GetFloat("HighScore4", 0);
		
		// GUIマトリックス初期化
		itsGuiMatrix = ScreenManager.GetGuiMatrix(Vector2.zero, 1, 0);
	}
	////////////////////
	// Updateメソッド //
	////////////////////
	public void Update() {
		Color tempColor;
		// ゲーム中だったら
		if (isGameBusy) {
			// スコアアルファを更新する
			if (itsScoreAlpha < 1f) {
				// While playing, the score fades in over 0.5 s. Meanwhile the record list and
				// title fade down to 0.2 over up to 1.6 s.
				itsScoreAlpha = Mathf.Min(itsScoreAlpha + 2 * Time.deltaTime, 1f);
				tempColor = itsScoreStyle.normal.textColor;
				tempColor.a = itsScoreAlpha;
				itsScoreStyle.normal.textColor = tempColor;
			}
			// 記録履歴アルファを更新する
			if (itsRecordAlpha > 0.2f) {
				itsRecordAlpha = Mathf.Max(itsRecordAlpha - 0.5f * Time.deltaTime, 0.2f);
				tempColor = itsRecordStyle.normal.textColor;
				tempColor.a = itsRecordAlpha;
				itsRecordStyle.normal.textColor = tempColor;
				tempColor = itsTitleStyle.normal.textColor;
				tempColor.a = itsRecordAlpha;
				itsTitleStyle.normal.textColor = tempColor;
			}
		} else {
			// ゲーム中でなかったら
			// スコアアルファを更新する
			if (itsScoreAlpha > 0f) {
				// After a game the score fades out over 10 s. Once it reaches zero, the new-record
				// blink is cleared by resetting itsUpdateIndex to 5.
				itsScoreAlpha = Mathf.Max(itsScoreAlpha - 0.1f * Time.deltaTime, 0f);
				tempColor = itsScoreStyle.normal.textColor;
				tempColor.a = itsScoreAlpha;
				itsScoreStyle.normal.textColor = tempColor;
			} else {
				if (itsUpdateIndex < 5)
					itsUpdateIndex = 5;
			}
			// 記録履歴アルファを更新する
			if (itsRecordAlpha < 1f) {
				itsRecordAlpha = Mathf.Min(itsRecordAlpha + 0.5f * Time.deltaTime, 1f);
				tempColor = itsRecordStyle.normal.textColor;
				tempColor.a = itsRecordAlpha;
				itsRecordStyle.normal.textColor = tempColor;
				tempColor = itsTitleStyle.normal.textColor;
				tempColor.a = itsRecordAlpha;
				itsTitleStyle.normal.textColor = tempColor;
			}
		}
	}
	////////////////////
	// OnGUIメソッド //
	////////////////////
	public void OnGUI() {
		// GUIマトリックス設定
		GUI.matrix = itsGuiMatrix;
		// スコアを表示する
		if (itsScoreAlpha > 0) {
			GUI.Label(new Rect(300f, 50f, 200f, 50f), itsCurrentScore.ToString(), itsScoreStyle);
		}
		// 履歴表示開始
		GUI.BeginGroup(new Rect(650f, 70f, 100f, 180f));
		GUI.Label(new Rect(10f, 0f, 90f, 30f), "Hi-Scores", itsTitleStyle);
		for (int i=0; i<5; i++) {
			// Mathf.Repeat(Time.time, 0.4) < 0.25 keeps the new record visible for 0.25 s of every
			// 0.4 s, so it blinks. All other rows always draw.
			if ((itsUpdateIndex != i) || (Mathf.Repeat(Time.time, 0.4f) < 0.25f)) {
				// ハイスコアを表示する
				GUI.Label(new Rect(0f, (i+1) * 30, 100f, 30f),
													itsRecords[i].ToString(),
													itsRecordStyle);
			}
		}
		// グループ終了
		GUI.EndGroup();
	}
	//////////////////////////////
	// ゲーム開始を受け取る //
	//////////////////////////////
	public void GameStart() {
		// スコア更新箇所
		itsUpdateIndex = 5;
		// スコア記録格納用
		itsCurrentScore = 0;
		// 最後の得点
		itsLastHit = 0;
		// ゲーム中フラグ
		isGameBusy = true;
	}
	//////////////////////////////
	// ゲーム終了を受け取る //
	//////////////////////////////
	public void GameEnd() {
		// ハイスコアをチェックする
		for (int i=4; i>=0; i--) {
			// Scanning from the bottom shifts every record that is lower than the score down one
			// slot. The score ends in the highest slot it beats. For example, with 90,70,50,30,10
			// and a score of 60, the list becomes 90,70,60,50,30 with index 2, and 10 lands in
			// slot 5. Ties do not displace a record.
			if (itsRecords[i] < itsCurrentScore) {
				// 配列をスライドする
				itsRecords[i+1] = itsRecords[i];
				// itsCurrentScoreを挿入
				itsRecords[i] = itsCurrentScore;
				// 更新箇所を記録
				itsUpdateIndex = i;
			}
		}
		// ハイスコア記録の更新を反映
		if (itsUpdateIndex < 5) {
			// Only slots from itsUpdateIndex down to 4 changed, so the nested checks write just
			// those keys. Index 2 writes HighScore4, HighScore3 and HighScore2.
			PlayerPrefs.SetFloat("HighScore4", itsRecords[4]);
			if (itsUpdateIndex < 4) {
				PlayerPrefs.SetFloat("HighScore3", itsRecords[3]);
				if (itsUpdateIndex < 3) {
					PlayerPrefs.SetFloat("HighScore2", itsRecords[2]);
					if (itsUpdateIndex < 2) {
						PlayerPrefs.SetFloat("HighScore1", itsRecords[1]);
						if (itsUpdateIndex < 1) {
							PlayerPrefs.SetFloat("HighScore0", itsRecords[0]);
						}
					}
				}
			}
			PlayerPrefs.Save();
		}
		// 最後の得点
		itsLastHit = 0;
		// ゲーム中フラグ
		isGameBusy = false;
	}
	//////////////////////////////
	// 得点を受け取る //
	//////////////////////////////
	public void TargetHit(int theScore) {
		// TargetHit is the message name that TargetAction sends with SendMessage. Points add to
		// the running total until GameStart resets it.
		itsLastHit = theScore;
		itsCurrentScore += itsLastHit;
	}
	///////////////////////////
	// GuiMatrix座標変更 //
	///////////////////////////
	public void ChangeGuiMatrix(Matrix4x4 theGuiMatrix) {
		// スクリーンサイズが変更されたら、スコア表示位置を再調整する
		itsGuiMatrix = theGuiMatrix;
	}
}
