/*
 * Destroys every object that enters this trigger, removing it from the scene.
 */
using System;

[Serializable]
public class CleanerAction : UnityEngine.MonoBehaviour
{
    public CleanerAction()
    {
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider theOther)
    {
        UnityEngine.Object.Destroy(theOther.gameObject);
    }

    public virtual void Main()
    {
    }
}
