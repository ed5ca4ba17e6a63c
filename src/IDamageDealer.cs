/*
 * Declares one call that deals a damage amount to a damageable target.
 */
using UnityEngine;

public interface IDamageDealer
{
	void DealDamage( float damage, IDamageable target );
}
