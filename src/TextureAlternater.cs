/********************************************************************
TextureAlternater.cs
的スキン登録スクリプト
********************************************************************/

using UnityEngine;

using UnityScript.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// On Start, copies the texture currently selected by the TextureAltMaster on "MasterControll" onto
/// this object's material. The static reference is shared by all instances.
/// </summary>
[System.Serializable]
public class TextureAlternater : MonoBehaviour {
	////////////////////////
	// プライベート変数 //
	////////////////////////
	// スキン基準データと素材バンク参照
	private static TextureAltMaster itsHost;

	////////////////////
	// Startメソッド //
	////////////////////
	public void Start() {
		Texture2D tempTexture = null;
		// 参照先がない場合設定する
		if (!itsHost) {
			// Because the field is static, only the first instance performs the lookup.
			itsHost = (TextureAltMaster)GameObject.Find("MasterControll").GetComponent(typeof(TextureAltMaster));
		}
		// 確立していなければ、取得しない
		if (itsHost) {
			// スキンマスターに登録済みのテクスチャオブジェクトを取得する
			tempTexture = itsHost.GetAltTexture();
			// テクスチャが取得できていたら登録する
			if (tempTexture) {
				// The texture is applied only when one was returned. Otherwise the existing
				// material texture stays.
				renderer.material.mainTexture = tempTexture;
			}
		}
	}
}
