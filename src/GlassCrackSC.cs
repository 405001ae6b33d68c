/*
 * Keeps the child particle emitter idle until BreakGlass, which plays this object's audio, starts
 * emission and destroys the object two seconds later.
 */
using System;

using UnityEngine;

[Serializable]
public class GlassCrackSC : MonoBehaviour
{
    private ParticleEmitter hitParticles;

    public virtual void Start()
    {
        hitParticles = (ParticleEmitter)GetComponentInChildren(typeof(ParticleEmitter));
        hitParticles.emit = false;
    }

    public virtual void BreakGlass()
    {
        audio.Play();
        hitParticles.emit = true;
        Destroy(gameObject, 2);
    }

    public virtual void Main()
    {
    }
}
