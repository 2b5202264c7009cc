using UnityEngine;

[System.Serializable]
public class MeshCracker : MonoBehaviour {
	// 厚み
	public float itsThickness;	// 10mmだけの厚み 0.01
	// 膨らみ
	public float itsInflate;		// ちょっとだけ膨らませる 0.01

	// 既定値の設定
	public MeshCracker() {
		// Defaults of 0.01 each. Values serialized in the inspector override these.
		itsThickness = 0.01f;
		itsInflate = 0.01f;
	}
}
