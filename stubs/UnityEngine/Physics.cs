// Stand-in for Unity's physics: bodies move by their velocity, with gravity; colliders are boxes;
// triggers and collisions send their messages; bodies pass through, with no collision response.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum ForceMode { Force, Impulse, VelocityChange }
	public enum CollisionDetectionMode { Discrete, ContinuousDynamic }

	public class PhysicMaterial : Object { }

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	public struct ContactPoint {
		public Vector3 point;
	}

	public class Collision {
		public GameObject gameObject;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;

		public Transform transform { get { return gameObject.transform; } }
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;
		// Only kept: there is no rotation or solver
		public int solverIterationCount;
		public float sleepVelocity;
		public Vector3 inertiaTensor = Vector3.one;
		public Vector3 centerOfMass;
		private Vector3 itsTorque;
		public CollisionDetectionMode collisionDetectionMode;

		public void AddForce(Vector3 theForce, ForceMode theMode) {
			velocity += theMode == ForceMode.VelocityChange ? theForce : theForce / mass * (theMode == ForceMode.Force ? Time.deltaTime : 1);
		}
		/// <summary>
		/// The position is ignored, so no torque results; in Unity a force applied away from the
		/// centre of mass also turns the body.
		/// </summary>
		public void AddForceAtPosition(Vector3 theForce, Vector3 thePosition, ForceMode theMode) { AddForce(theForce, theMode); }
		/// <summary>
		/// The torque is only summed and the mode ignored, so the body never turns; in Unity it
		/// changes the angular velocity.
		/// </summary>
		public void AddTorque(Vector3 theTorque, ForceMode theMode) { itsTorque += theTorque; }
		public void MovePosition(Vector3 thePosition) { transform.position = thePosition; }
		// A ray from the body's position: every other collider within the distance
		public RaycastHit[] SweepTestAll(Vector3 theDirection, float theDistance) { return Physics.Cast(new Ray(transform.position, theDirection), theDistance, gameObject); }
	}

	public class Collider : Component {
		public bool isTrigger;
		public PhysicMaterial material;

		// The axis-aligned box around the mesh (a unit cube without one), scaled and turned as the object is
		internal Vector3[] Box() {
			MeshFilter tempFilter = GetComponent<MeshFilter>();
			Vector3[] tempLocal = tempFilter ? Bounds(tempFilter.mesh.vertices) : new Vector3[] { Vector3.one * -0.5f, Vector3.one * 0.5f };
			Vector3[] tempCorners = new Vector3[8];
			for (int i = 0; i < 8; i++) {
				Vector3 tempCorner = new Vector3(tempLocal[i & 1].x, tempLocal[(i >> 1) & 1].y, tempLocal[i >> 2].z);
				tempCorners[i] = transform.position + transform.rotation * Vector3.Scale(transform.localScale, tempCorner);
			}
			return Bounds(tempCorners);
		}
		// How far along the ray it enters the box; -1 when it misses or starts inside
		internal float Cast(Ray theRay) {
			Vector3[] tempBox = Box();
			float tempNear = float.NegativeInfinity, tempFar = float.PositiveInfinity;
			for (int i = 0; i < 3; i++) {
				float tempOrigin = theRay.origin[i], tempDirection = theRay.direction[i];
				if (tempDirection == 0) {
					if (tempOrigin < tempBox[0][i] || tempBox[1][i] < tempOrigin) return -1;
					continue;
				}
				float tempIn = (tempBox[0][i] - tempOrigin) / tempDirection, tempOut = (tempBox[1][i] - tempOrigin) / tempDirection;
				tempNear = Math.Max(tempNear, Math.Min(tempIn, tempOut));
				tempFar = Math.Min(tempFar, Math.Max(tempIn, tempOut));
			}
			return 0 <= tempNear && tempNear <= tempFar ? tempNear : -1;
		}

		private static Vector3[] Bounds(Vector3[] thePoints) {
			Vector3[] tempBox = { Vector3.one * float.MaxValue, Vector3.one * float.MinValue };
			foreach (Vector3 tempPoint in thePoints) {
				tempBox[0] = Vector3.Min(tempBox[0], tempPoint);
				tempBox[1] = Vector3.Max(tempBox[1], tempPoint);
			}
			return tempBox;
		}
	}

	public class MeshCollider : Collider {
		public bool convex;
	}

	public static class Physics {
		private static HashSet<(Rigidbody, Collider)> itsTouching = new HashSet<(Rigidbody, Collider)>();

		// The nearest collider on the ray
		public static bool Raycast(Ray theRay, out RaycastHit theHit) {
			theHit = new RaycastHit { distance = float.PositiveInfinity };
			foreach (RaycastHit tempHit in Cast(theRay, float.PositiveInfinity, null)) if (tempHit.distance < theHit.distance) theHit = tempHit;
			return theHit.collider;
		}

		internal static RaycastHit[] Cast(Ray theRay, float theDistance, GameObject theLeftOut) {
			List<RaycastHit> tempHits = new List<RaycastHit>();
			foreach (Collider tempCollider in Player.Components().OfType<Collider>()) {
				float tempDistance = tempCollider.Cast(theRay);
				if (tempCollider.gameObject != theLeftOut && 0 <= tempDistance && tempDistance <= theDistance) {
					tempHits.Add(new RaycastHit { point = theRay.origin + theRay.direction * tempDistance, distance = tempDistance, collider = tempCollider });
				}
			}
			return tempHits.ToArray();
		}

		// One fixed step: bodies move, then a body that comes to overlap a trigger or a solid sends its messages
		internal static void Step() {
			HashSet<(Rigidbody, Collider)> tempTouching = new HashSet<(Rigidbody, Collider)>();
			List<Collider> tempColliders = Player.Components().OfType<Collider>().ToList();
			foreach (Rigidbody tempBody in Player.Components().OfType<Rigidbody>()) {
				Collider tempOwn = tempBody.GetComponent<Collider>();
				// A kinematic body is skipped before any overlap test, so it raises no messages
				// here, while Unity still sends trigger messages for it; this stub also never
				// sends OnTriggerStay, OnTriggerExit or OnCollisionExit, which Unity sends.
				if (tempBody.isKinematic) continue;
				if (tempBody.useGravity) tempBody.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
				tempBody.transform.position += tempBody.velocity * Time.deltaTime;
				if (!tempOwn) continue;
				Vector3[] tempBox = tempOwn.Box();
				foreach (Collider tempOther in tempColliders) {
					Vector3[] tempOtherBox = tempOther.Box();
					if (tempOther.gameObject == tempBody.gameObject || !Overlap(tempBox, tempOtherBox)) continue;
					bool wasTouching = itsTouching.Contains((tempBody, tempOther));
					tempTouching.Add((tempBody, tempOther));
					if (tempOther.isTrigger) {
						if (wasTouching) continue;
						Player.Send(tempOther.gameObject, "OnTriggerEnter", tempOwn, true);
						Player.Send(tempBody.gameObject, "OnTriggerEnter", tempOther, true);
					} else {
						Rigidbody tempOtherBody = tempOther.rigidbody;
						Vector3 tempVelocity = tempBody.velocity - (tempOtherBody ? tempOtherBody.velocity : Vector3.zero);
						ContactPoint[] tempContacts = { new ContactPoint { point = (Vector3.Max(tempBox[0], tempOtherBox[0]) + Vector3.Min(tempBox[1], tempOtherBox[1])) / 2 } };
						string tempMessage = wasTouching ? "OnCollisionStay" : "OnCollisionEnter";
						Player.Send(tempOther.gameObject, tempMessage, new Collision { gameObject = tempBody.gameObject, relativeVelocity = tempVelocity, contacts = tempContacts }, true);
						Player.Send(tempBody.gameObject, tempMessage, new Collision { gameObject = tempOther.gameObject, relativeVelocity = tempVelocity, contacts = tempContacts }, true);
					}
				}
			}
			itsTouching = tempTouching;
		}

		private static bool Overlap(Vector3[] a, Vector3[] b) {
			for (int i = 0; i < 3; i++) if (!(a[0][i] < b[1][i] && b[0][i] < a[1][i])) return false;
			return true;
		}
	}
}
