/********************************************************************
WallAction.cs
(危険防止)行ったら戻る壁オブジェクト制御用スクリプト
********************************************************************/

using UnityEngine;

/// <summary>
/// Plays a sound when a ball or a crack fragment strikes this object fast enough.
/// </summary>
[System.Serializable]
public class WallAction : MonoBehaviour {
	////////////////////
	// パブリック変数 //
	////////////////////
	// 反射音効果
	public AudioClip itsFragmentSoundClip;
	public float itsFragmentSoundVolume;
	public AudioClip itsBallSoundClip;
	public float itsBallSoundVolume;

	/////////////////////////
	// 衝突検知メソッド //
	/////////////////////////
	public void OnCollisionEnter(Collision theOther) {
		// 一定以上の速度で当たったら、相手に応じた音を鳴らす
		if (theOther.relativeVelocity.magnitude > 1f) {
			// Only impacts with relative speed above 1 make a sound. The ball is recognised by tag
			// and fragments by the name "Fragment" that MeshCracker assigns. The sound plays at
			// the first contact point.
			if (theOther.gameObject.tag == "GameBall") {
				// 再生
				AudioSource.PlayClipAtPoint(itsBallSoundClip, theOther.contacts[0].point, itsBallSoundVolume);
			} else if (theOther.gameObject.name == "Fragment") {
				// 再生
				AudioSource.PlayClipAtPoint(itsFragmentSoundClip, theOther.contacts[0].point, itsFragmentSoundVolume);
			}
		}
	}
}
