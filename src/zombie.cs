/// <summary>
/// Deals damage to an FPSPlayer whose collider enters this trigger; other colliders are ignored.
/// </summary>
[System.Serializable]
public class zombie : UnityEngine.MonoBehaviour
{
	public int damage;
	public zombie()
	{
		this.damage = 5;
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider col)
	{
		FPSPlayer player = (FPSPlayer)col.GetComponent(typeof(FPSPlayer));
		if (player) player.ApplyDamage(this.damage);
	}
	public virtual void Main()
	{
	}
}
