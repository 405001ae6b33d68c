/*
 * Drives one projectile of an explosion effect, configured by Init and tuned by its
 * ExplosionManager. Init aims it along the given direction with random roll and spread, then
 * applies an impulse. Each physics step adds the manager's gravity, and each frame requests a
 * burst at its position while its life counts down. At zero life, if it is below the manager's
 * recursion limit, it spawns children from its velocity, then destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class TurtleManager : MonoBehaviour
{
    private Vector3 startPos;
    private ExplosionManager expMgr;
    private float life;
    private float lifeMax;
    private bool init;
    private int cCount;
    private float force;
    private float dirRnd;
    private int ri;

    public virtual void Init(ExplosionManager _expMgr, int _childCount, float _life, Vector3 _dir, float _dirRnd, float _force, int _ri)
    {
        // Counts of 0 or 1 become 0, so such projectiles spawn no children.
        cCount = _childCount <= 1 ? 0 : _childCount;
        expMgr = _expMgr;
        life = lifeMax = _life;
        force = _force;
        dirRnd = _dirRnd;
        startPos = transform.position;
        ri = _ri;

        transform.forward = _dir;
        transform.Rotate(0, 0, UnityEngine.Random.value * 360, Space.Self);
        transform.Rotate(UnityEngine.Random.value * _dirRnd, 0, 0, Space.Self);
        rigidbody.AddRelativeForce(0, 0, _force, ForceMode.Impulse);
        init = true;
    }

    public virtual void FixedUpdate()
    {
        rigidbody.AddForce(expMgr.turtleGravity);
    }

    public virtual void Update()
    {
        if(!init) return;
        life -= Time.deltaTime;
        if(life <= 0)
            KillMe();

        // Childless projectiles fade their bursts with remaining life (1 of 4 seconds left gives
        // 0.25); parents burst at full strength.
        var pct = cCount <= 0 ? life / lifeMax : 1f;
        expMgr.Burst(transform.position, 2, Mathf.Clamp01(pct));
    }

    public virtual void KillMe()
    {
        if(ri < expMgr.maxRecursions)
        {
            for (int i = 0; i < cCount; i++)
            {
                var rLife = (expMgr.turtleLife + UnityEngine.Random.Range(-expMgr.turtleLifeRndPct, expMgr.turtleLifeRndPct)) * expMgr.turtleLifeMulti;
                expMgr.SpawnTurtle(transform.position, rigidbody.velocity.normalized, expMgr.turtleDirRndMulti * dirRnd, (int)(cCount * expMgr.turtleCountMulti), rigidbody.velocity.magnitude * rigidbody.mass, ri + 1, rLife);
            }
        }

        GameObject.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
