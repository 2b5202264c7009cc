/*
 * Splits this object's mesh into one thin solid GameObject per triangle. CrackMesh pushes each
 * triangle's corners outward from its centroid by itsInflate and copies them itsThickness behind
 * along the face normal. It joins the two faces into an eight-triangle prism and places it with
 * this object's transform and material. The returned fragments are new scene objects that the
 * caller must handle; this component does not remove the original.
 */
using UnityEngine;

[System.Serializable]
public class MeshCracker : MonoBehaviour {
	// 厚み
	public float itsThickness;	// 10mmだけの厚み 0.01
	// 膨らみ
	public float itsInflate;		// ちょっとだけ膨らませる 0.01

	// 既定値の設定
	public MeshCracker() {
		itsThickness = 0.01f;
		itsInflate = 0.01f;
	}
	//////////////////////////
	// メッシュを破片に割る //
	//////////////////////////
	public GameObject[] CrackMesh() {
		Mesh tempMesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
		Vector3[] tempVertices = tempMesh.vertices;
		int[] tempTriangles = tempMesh.triangles;
		// 三角形ひとつが破片ひとつ
		GameObject[] tempFragments = new GameObject[tempTriangles.Length / 3];
		for (int i=0; i<tempFragments.Length; i++) {
			Vector3[] tempCorners = new Vector3[6];
			Vector3 tempCenter;
			Vector3 tempNormal;
			Mesh tempPiece;
			GameObject tempObject;
			tempCorners[0] = tempVertices[tempTriangles[i*3]];
			tempCorners[1] = tempVertices[tempTriangles[i*3+1]];
			tempCorners[2] = tempVertices[tempTriangles[i*3+2]];
			// 面の中心と表の向き
			tempCenter = (tempCorners[0] + tempCorners[1] + tempCorners[2]) / 3;
			// The normal follows the triangle's winding order, so the back copy is offset away
			// from the visible side.
			tempNormal = Vector3.Cross(tempCorners[1] - tempCorners[0], tempCorners[2] - tempCorners[0]).normalized;
			for (int j=0; j<3; j++) {
				// 中心から膨らませて
				tempCorners[j] += (tempCorners[j] - tempCenter).normalized * itsInflate;
				// 裏側に厚みを付ける
				tempCorners[j+3] = tempCorners[j] - tempNormal * itsThickness;
			}
			// 表、裏、側面三枚の立体
			tempPiece = new Mesh();
			tempPiece.vertices = tempCorners;
			// The front uses 0,1,2 and the back uses 3,5,4, reversed so it faces outward. Each of
			// the three side quads is made of two triangles.
			tempPiece.triangles = new int[] { 0,1,2, 3,5,4, 0,4,1, 0,3,4, 1,5,2, 1,4,5, 2,3,0, 2,5,3 };
			tempPiece.RecalculateNormals();
			// 元の位置、向き、大きさ、マテリアルで置く
			tempObject = new GameObject("Fragment");
			tempObject.transform.position = transform.position;
			tempObject.transform.rotation = transform.rotation;
			tempObject.transform.localScale = transform.localScale;
			((MeshFilter)tempObject.AddComponent(typeof(MeshFilter))).mesh = tempPiece;
			((MeshRenderer)tempObject.AddComponent(typeof(MeshRenderer))).material = renderer.material;
			tempFragments[i] = tempObject;
		}
		return tempFragments;
	}
}
