/*
 * Turns damage into a two-stage glass break. The first ApplyDamage call activates the crack object
 * and plays its sound. Any later call removes this collider and smashes the pane: it spawns the
 * pieces prefab at this transform and broadcasts BreakGlass to child components.
 */
using System;
using UnityEngine;


[Serializable]
public class GlassCtrlSC : MonoBehaviour
{
    public GameObject glassPane;
    public GameObject glassCrack;
    public GameObject glassPieces;
    private bool hitAlready;

    public virtual void Start()
    {
        glassCrack.active = false;
        hitAlready = false;
    }

    public virtual void ApplyDamage(float damage)
    {
        if (!hitAlready)
        {
            glassCrack.active = true;
            glassCrack.audio.Play();
            hitAlready = true;
        }

        else
        {
            Destroy(collider);
            Smashed();
        }
    }

    public virtual void Smashed()
    {
        Destroy(glassPane);
        Instantiate(glassPieces, transform.position, transform.rotation);
        Destroy(glassCrack);
        BroadcastMessage("BreakGlass", SendMessageOptions.DontRequireReceiver);
        Destroy(gameObject, 3);
    }

    public virtual void Main()
    {
    }
}
