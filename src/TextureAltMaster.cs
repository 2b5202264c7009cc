/********************************************************************
TextureAltMaster.cs
スキン基準データと素材バンク用スクリプト
********************************************************************/

using UnityEngine;
using System.Collections;

using UnityScript.Lang;
using Boo.Lang.Runtime;
using System.IO;

/// <summary>
/// Loads .png and .jpg files from a "Supplement" folder next to the app, with the inspector default
/// in slot 0. Axis input cycles through the textures and respawns a target, and the chosen file
/// name is kept in PlayerPrefs.
/// </summary>
[System.Serializable]
public class TextureAltMaster : MonoBehaviour {
	////////////////////
	// パブリック変数 //
	////////////////////
	public Texture2D itsDefaultTexture;
	/// <summary>
	/// This object is instantiated on every texture switch.
	/// </summary>
	public GameObject itsDummyTarget;

	////////////////////////
	// プライベート変数 //
	////////////////////////
	// OPフォルダパス
	private string itsPath;
	// テクスチャ格納用
	private Texture2D[] itsTextures;
	// 選択オリジナル用
	private string[] itsFilenames;
	// テクスチャ指示
	private int itsTextureIndex;
	// テクスチャ数
	private int itsTextureBorder;
	// ターゲット対応キー入力フラグ
	private int itsTargetAltKey;

	////////////////////
	// Startメソッド //
	////////////////////
	public IEnumerator Start() {
		// 前回の的ファイル名をPlayerPrefに記録してあるなら、即反映の為に記録
		string tempLastFilename = PlayerPrefs.GetString("TargetFilename", string.Empty);
		// 各種初期化
		itsTargetAltKey = 0;
		// Index 0 means the default texture. A loaded file whose name matches the saved one moves
		// the index to that file's slot.
		itsTextureIndex = 0;

		// マスター実行位置を調べ、操作データサブフォルダの存在を調べる
		if (Application.isEditor) {						// Editor
			// In the editor the parent of dataPath, the project folder, holds the folder.
			itsPath = Path.Combine(Path.GetDirectoryName(Application.dataPath), "Supplement");
		} else {
			RuntimePlatform tempPlatform = Application.platform;
			if (tempPlatform == RuntimePlatform.OSXPlayer) {			// MacPlayer
				// On macOS dataPath lies inside the bundle, so two levels up is the folder
				// containing the app.
				itsPath = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(Application.dataPath)), "Supplement");
			} else if (tempPlatform == RuntimePlatform.WindowsPlayer) {		// WindowsPlayer
				itsPath = Path.Combine(Path.GetDirectoryName(Application.dataPath), "Supplement");
			} else {																			// WebPlayerなど
				// なし
				itsPath = null;
			}
		}
		// 上記がnullでないなら、サブフォルダの存在を調べる
		if ((!string.IsNullOrEmpty(itsPath)) && (!Directory.Exists(itsPath))) {
			itsPath = null;
		}
		// 操作データフォルダの有無で場合わけ
		if (!string.IsNullOrEmpty(itsPath)) {
			// 操作データフォルダから着信するファイルのパスを取得
			string[] tempFilenames = Directory.GetFiles(itsPath);
			// パスが取得できているなら、内容を配列に登録する
			if (tempFilenames != null) {
				// テクスチャ素材格納用配列用意
				itsTextures = new Texture2D[tempFilenames.Length + 1];
				// オリジナルテクスチャファイル名格納用
				itsFilenames = new string[tempFilenames.Length];
				// テクスチャ数サーチ数カウンタ初期化
				int tempCounter = 0;
				// 配列から一つずつ取り出し
				foreach (string tempFullpath in tempFilenames) {
					// 拡張子を確認
					string tempExtension = Path.GetExtension(tempFullpath);
					// 拡張子が対応形式なら
					if ((tempExtension == ".png") || (tempExtension == ".jpg") ) {
						// テクスチャ格納用ハンドル
						WWW tempWWW = new WWW("file://" + tempFullpath);
						// Yield
						yield return tempWWW;

						// エラーチェック
						if (string.IsNullOrEmpty(tempWWW.error)) {
							// テクスチャ用オリジナルファイル名を取得し配列保存
							itsFilenames[tempCounter] = Path.GetFileName(tempFullpath);
							// カウンタインクリメント前の値と比較して、一致があれば
							if (itsFilenames[tempCounter] == tempLastFilename) {
								// テクスチャ指示値をカウンタ+1に更新しておく　
								// テクスチャ格納用配列は初期状態テクスチャwtih+1容量なので、カウンタby格納数なら、格納配列分先頭+1にpreferenceが合わさる
								itsTextureIndex = tempCounter +1;
							}
							// カウンタインクリメント
							tempCounter++;
							// テクスチャ取得成功なら、ファイル名をキー、格納用配列にテクスチャを保存する
							itsTextures[tempCounter] = tempWWW.texture;
							// テクスチャのフィルタとラップモードを設定する
							itsTextures[tempCounter].filterMode = FilterMode.Bilinear;
							// Filename k pairs with texture k+1. Failed loads and other extensions
							// are skipped without counting, so trailing slots may stay empty and
							// itsTextureBorder is the last filled index. For example, a.png, b.txt
							// and c.jpg give a and c in slots 1–2 with a border of 2. The
							// extension check is case-sensitive.
							itsTextures[tempCounter].wrapMode = TextureWrapMode.Clamp;
						}
					}
				}
				// サーチ数をテクスチャ数境界値として保存
				itsTextureBorder = tempCounter;
			} else {							// パスが取得できないなら、ダミーテクスチャを挿入する
				// With only the default slot and a border of 0, Update never switches.
				itsTextures = new Texture2D[1];
				itsTextureBorder = 0;
			}
		} else {							// 操作データフォルダなしなら、ダミーテクスチャを挿入する
			itsTextures = new Texture2D[1];
			itsTextureBorder = 0;
		}
		// 配列先頭にデフォルトテクスチャ挿入
		itsTextures[0] = itsDefaultTexture;
	}
	//////////////////
	// Updateメソッド //
	//////////////////
	public void Update() {
		// The axis is treated as 0 while "Void" is held. Update does nothing until Start finishes,
		// because itsTextureBorder stays 0 until then.
		float tempAxis = 0;
		// 切り替え可能なテクスチャがあるなら
		if (0 < itsTextureBorder) {
			// Vボタン押下確認
			if (!Input.GetButton("Void")) {
				// 横スライドレバー入力スロットル
				tempAxis = Input.GetAxis("SwitchTarget");
			}
			// ターゲット切り替え用の軸入力値を調整する
			switch (itsTargetAltKey) {
				// This latch allows one step per push: after a switch, input must return under
				// 0.1, or above −0.1 for the other direction, before another push counts.
				case (1) :
					// 入力がニュートラルに戻っているか
					if (tempAxis < 0.1f) {
						itsTargetAltKey = 0;
					}
					break;
				case (-1) :
					// 入力がニュートラルに戻っているか
					if (-0.1f < tempAxis) {
						itsTargetAltKey = 0;
					}
					break;
				// A push past 0.9 steps the index with wraparound: with a border of 2, 2 goes to 0
				// and 0 goes back to 2. The saved name is filename[index − 1], or empty for the
				// default.
				default :
					// 入力が十分に倒されたか
					if ((0.9f < Mathf.Abs(tempAxis))) {
						// 入力方向チェック
						if (0 < tempAxis) {
							// 切り替え(++)　境界に達していたら先頭へ。
							itsTextureIndex = (itsTextureIndex < itsTextureBorder) ? itsTextureIndex+1 : 0;
							// 入力の軸データをサイクル通過に反映
							itsTargetAltKey = 1;
						} else {
							// 切り替え(--)　先頭なら最後へ。
							itsTextureIndex = (0 < itsTextureIndex) ? itsTextureIndex-1 : itsTextureBorder;
							// 入力の軸データをサイクル通過に反映
							itsTargetAltKey = -1;
						}
						// 的を再出現させる
						Instantiate(itsDummyTarget);
						// デフォルトなら、前回保存ファイル名データを削除、それ以外なら、保存変数をオリジナルファイル名配列アドレスに同期
						PlayerPrefs.SetString("TargetFilename", (itsTextureIndex <= 0) ? string.Empty : itsFilenames[itsTextureIndex-1]);
					}
					break;
			}
			
		}
	}
	//////////////////////////
	// 指示済みテクスチャを渡す //
	//////////////////////////
	public Texture2D GetAltTexture() {
		// Index 0 returns itsDefaultTexture, including when no folder was found.
		return itsTextures[itsTextureIndex];
	}
}
