/********************************************************************
MessagePlaneAction.cs
終了メッセージ表示板オブジェクト制御用スクリプト
********************************************************************/

using UnityEngine;
using System.Collections;

/// <summary>
/// The plane rises and then falls on a simple ballistic curve, and it removes itself 3.1 seconds
/// after Start.
/// </summary>
[System.Serializable]
public class MessagePlaneAction : MonoBehaviour {
	////////////////////////
	// プライベート変数 //
	////////////////////////
	// トランスフォーム格納用
	private Transform itsTransform;
	// 下降スピード
	private float itsSpeedY;

	////////////////////
	// Awakeメソッド //
	////////////////////
	public void Awake() {
		itsTransform = transform;
		itsSpeedY = 3.1f;
	}
	/////////////////////
	// Startメソッド //
	/////////////////////
	public IEnumerator Start() {
		yield return new WaitForSeconds(3.1f);
		Destroy(this.gameObject);
	}
	//////////////////
	// Updateメソッド //
	//////////////////
	public void Update() {
		// The speed starts at 3.1 upward and loses 2 per second, so the plane climbs for about
		// 1.55 s and then falls. The z term adds a drift of 0.01 per second.
		itsSpeedY -= 2 * Time.deltaTime;
		itsTransform.Translate(new Vector3(0, itsSpeedY, 0.01f) * Time.deltaTime, Space.World);
	}
}
