/********************************************************************
TargetBreakAction.cs
的破砕エフェクト制御用スクリプト
********************************************************************/

using UnityEngine;
using System.Collections;

/// <summary>
/// The effect object deletes itself half a second after Start.
/// </summary>
[System.Serializable]
public class TargetBreakAction : MonoBehaviour {
	/////////////////////
	// Startメソッド //
	/////////////////////
	public IEnumerator Start() {
		yield return new WaitForSeconds(0.5f);
		// パーティクルを消す
		Destroy(this.gameObject);
	}
}
