/*
 * Launches an object upward at 3.6 units/s, slows it by 10 units/s each second so it rises and
 * falls, and destroys it once its height is 0.35 or below.
 */
using System;

[Serializable]
public class DummyTargetAction : UnityEngine.MonoBehaviour
{
    private UnityEngine.Transform itsTransform;
    private float itsSpeedY;

    public DummyTargetAction()
    {
    }

    public virtual void Awake()
    {
        itsTransform = transform;
        itsSpeedY = 3.6f;
    }

    public virtual void Update()
    {
        // The height is checked before moving, so an object created at or below 0.35 is destroyed
        // on its first frame.
        if (!(0.35f >= itsTransform.position.y))
        {
            itsSpeedY -= 10 * UnityEngine.Time.deltaTime;
            itsTransform.Translate(UnityEngine.Vector3.up * itsSpeedY * UnityEngine.Time.deltaTime, UnityEngine.Space.World);
        }
        else UnityEngine.Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
