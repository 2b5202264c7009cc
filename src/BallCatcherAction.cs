/*
 * When an object enters this trigger, spawns the effect prefab at that object's position and then
 * destroys the object.
 */
using System;

[Serializable]
public class BallCatcherAction : UnityEngine.MonoBehaviour
{
    public UnityEngine.GameObject itsBallEffect;

    public BallCatcherAction()
    {
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider theOther)
    {
        UnityEngine.Object.Instantiate(itsBallEffect, theOther.transform.position, UnityEngine.Quaternion.identity);
        UnityEngine.Object.Destroy(theOther.gameObject);
    }

    public virtual void Main()
    {
    }
}
