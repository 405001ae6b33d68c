/*
 * On start, detaches all children from this object, logs it, and destroys itself.
 */
using System;

using UnityEngine;

[Serializable]
public class GlassPiecesSC2 : MonoBehaviour
{
    public virtual void Start()
    {
        transform.DetachChildren(); 
        Debug.Log("Detached");
        Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
