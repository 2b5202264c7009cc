/********************************************************************
TargetAction.cs
的オブジェクト制御用スクリプト
********************************************************************/

using UnityEngine;
using System.Collections;

/// <summary>
/// A target rises, waits three seconds, sinks and deletes itself. BallHit decides whether a ball
/// impact cracks it into scoring fragments or bounces the ball.
/// </summary>
[System.Serializable]
public class TargetAction : MonoBehaviour {
	////////////////////
	// パブリック変数 //
	////////////////////
	// 破砕エフェクト呼び出し用
	public GameObject itsBreakEffect;
	// 摩擦係数用マテリアル
	public PhysicMaterial itsPhysicMaterial;
	// 反射音効果
	public AudioClip itsBallSoundClip;
	public float itsBallSoundVolume;
	// 制御オブジェクト参照
	public static GameObject itsGameController;

	////////////////////////
	// プライベート変数 //
	////////////////////////
	// トランスフォーム格納用
	private Transform itsTransform;
	// 相位判定変数
	private int itsPhase;


	////////////////////
	// Awakeメソッド //
	////////////////////
	public void Awake() {
		itsTransform = transform;
		itsPhase = 0;
	}
	/////////////////////
	// Startメソッド //
	/////////////////////
	public void Start() {
		// The yaw comes from Atan(x / z) of the camera-to-target vector, which turns the target
		// around world up so its front points toward the camera.
		Vector3 tempDirection;
		// オブジェクト連携
		if (!itsGameController)
			itsGameController = GameObject.Find("MasterControll");
		// カメラから自分に向かうベクトル
		tempDirection = itsTransform.position - Camera.main.transform.position;
		// カメラの方を向かせる
		itsTransform.RotateAround(itsTransform.position, Vector3.up,Mathf.Atan(tempDirection.x / tempDirection.z) * Mathf.Rad2Deg);
	}
	//////////////////
	// Updateメソッド //
	//////////////////
	public void Update () {
		// The phases are 0 rising, 1 waiting, 2 sinking, and anything else destroys the object.
		// The target rises at 2 units per second until y reaches 0.98, then snaps to 0.99.
		switch (itsPhase) {
			case (0) :
				// 0:出現中
				// 高さを比べる
				if (itsTransform.position.y < 0.98f) {
					// 上昇
					itsTransform.Translate(Vector3.up * 2 * Time.deltaTime, Space.World);
				} else {
					// 座標を調整して
					Vector3 tempPosition;
					tempPosition = itsTransform.position;
					tempPosition.y = 0.99f;
					itsTransform.position = tempPosition;
					// 相位変更
					itsPhase = 1;
					// ストップしている間に時間をセットする
					StartCoroutine(TargetWait());
				}
				break;
			// Only TargetWait ends this phase, by setting it to 2 after three seconds.
			case (1) :
				// 1:停止中
				break;
			// The target sinks at 2 units per second until y is 0.4 or lower, then is destroyed on
			// the next frame.
			case (2) :
				// 2:退出中
				// 高さを比べる
				if (0.4f < itsTransform.position.y) {
					// 下降
					itsTransform.Translate(Vector3.up * -2 * Time.deltaTime, Space.World);
				} else {
					// 相位変更
					itsPhase = 3;
				}
				break;
			default :
				// 3:消去
				// 自分を消去する
				Destroy(this.gameObject);
				break;
		}
	}
	///////////////////////////
	// ストップしている間に時間をセットする //
	///////////////////////////
	private IEnumerator TargetWait() {
		// 3秒間
		yield return new WaitForSeconds(3f);
		// 退散相位を伝えて
		itsPhase = 2;
	}
	///////////////////////////
	// ボールとの衝突を受け取る //
	///////////////////////////
	public bool BallHit(Vector3 thePoint, Vector3 theVelocity, GameObject theBall) {
		// 中心からのズレ
		float tempOffset;
		// 割れたかどうかの判定
		bool isCracked = false;

		// ズレ具合を計算
		tempOffset = (thePoint - itsTransform.position).magnitude;
		// 200mm未満でヒットしていたら
		if (tempOffset < 0.2f) {
			// スピードチェック　0.5m/sを超えているか
			if (0.5f < theVelocity.z) {
				// 割れる
				GameObject[] tempCrackedObjects;
				// This needs a MeshCracker on the same object. Each returned fragment is then made
				// physical.
				tempCrackedObjects = ((MeshCracker)GetComponent(typeof(MeshCracker))).CrackMesh();
				
				// 破片を物理挙動させる
				foreach (GameObject tempObject in tempCrackedObjects) {
					// Unity requires convex MeshColliders on non-kinematic rigidbodies, which is
					// why convex is set below.
					Rigidbody tempBody;
					MeshCollider tempCollider;
					// Rigidbodyコンポーネントを追加、
					tempBody = (Rigidbody)tempObject.AddComponent(typeof(Rigidbody));
					// MeshColliderコンポーネントを追加
					tempCollider = (MeshCollider)tempObject.AddComponent(typeof(MeshCollider));
					// 凸形状のコライダー
					tempCollider.convex = true;
					// 摩擦係数
					tempCollider.material = itsPhysicMaterial;
					// 衝突検知
					tempBody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;
					// 衝突点に力を加える
					tempBody.AddForceAtPosition(theVelocity * 0.1f, thePoint, ForceMode.Impulse);
					// 上方向に力を加える 手前だけ上手く吹き飛ばされないので 少し前面に力を加えておこう(強引だな)
					tempBody.AddForce(tempObject.transform.TransformDirection((tempBody.centerOfMass + Vector3.up * 0.1f)) * 5f, ForceMode.Impulse);
					// ランダムにトルク 回転に付けているが上手くいかない 多分原点を基準に回転させているからだろう
					tempBody.AddTorque(
						new Vector3(Random.Range(-10,10),
												Random.Range(-10,10),
												Random.Range(-10,10)),
						ForceMode.Impulse);
				}
				// Points are scored only in phase 1, as floor((z + 0.5) × (0.25 − offset) ×
				// 10000). For example, z = 2 and offset 0.05 gives 2.5 × 0.2 × 10000 = 5000. A hit
				// while rising or sinking scores 0.
				isCracked = true;
				
				// 破砕エフェクトのプレハブを呼び出す
				Instantiate(itsBreakEffect, itsTransform.position, Quaternion.identity);
				// ゲーム進行制御オブジェクトに得点を伝える
				itsGameController.SendMessage("TargetHit", (itsPhase == 1) ? Mathf.FloorToInt((itsTransform.position.z + 0.5f) * (0.25f - tempOffset) * 10000) : 0);
				// 自己消去
				Destroy(gameObject);
			}
		} else {
			// 跳ね返し
			// 反射音
			AudioSource.PlayClipAtPoint(itsBallSoundClip, theBall.transform.position, itsBallSoundVolume);
			// 240mm未満でキックバック
			if (tempOffset < 0.24f) {
				// 強めにキックバック
				theBall.rigidbody.AddForce(theBall.rigidbody.velocity * -1.1f + (thePoint - itsTransform.position) * 10, ForceMode.VelocityChange);
			} else {
				// 弱めにキックバック
				theBall.rigidbody.AddForce(theBall.rigidbody.velocity * -0.1f + (thePoint - itsTransform.position) * 10, ForceMode.VelocityChange);
			}
		}
		// The result is true only when the target cracked. A centre hit with z speed of 0.5 or
		// less does nothing. Off-centre hits bounce the ball: under 0.24 the velocity is reversed
		// at 110 %, and beyond that 10 % is cancelled, each plus a push away from the centre.
		return isCracked;
	}
}
