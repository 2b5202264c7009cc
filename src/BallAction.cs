/*
 * Stiffens the ball's rigidbody and keeps it awake longer. Each physics step it sweeps ahead along
 * its velocity and reports any GameTarget about to be struck, and it pushes itself away from
 * anything it rests against.
 */
using System;

[Serializable]
public class BallAction : UnityEngine.MonoBehaviour
{
    private UnityEngine.Transform itsTransform;
    private UnityEngine.Rigidbody itsRigidbody;

    public BallAction()
    {
    }

    public virtual void Awake()
    {
        itsTransform = transform;
        itsRigidbody = rigidbody;
        itsRigidbody.solverIterationCount = 10;
        itsRigidbody.sleepVelocity = 0.001f;
        rigidbody.inertiaTensor *= 10;
    }

    public virtual void FixedUpdate()
    {
        // Sweep length is one step's travel plus 10%. At speed 5 and deltaTime 0.02 it sweeps 0.11
        // units, so a fast ball still reports a target it would pass between steps.
        UnityEngine.RaycastHit[] theHits = itsRigidbody.SweepTestAll(itsRigidbody.velocity.normalized, itsRigidbody.velocity.magnitude * UnityEngine.Time.deltaTime * 1.1f);
        if (theHits != null) foreach (UnityEngine.RaycastHit theHit in theHits)
        {
            if (theHit.transform.tag == "GameTarget") theHit.transform.GetComponent<TargetAction>().BallHit(theHit.point, itsRigidbody.velocity, gameObject);
        }
    }

    public virtual void OnCollisionStay(UnityEngine.Collision theOther)
    {
        itsRigidbody.MovePosition(itsTransform.position + ((itsTransform.position - theOther.transform.position).normalized * UnityEngine.Time.deltaTime));
    }

    public virtual void Main()
    {
    }
}
