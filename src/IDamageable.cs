/*
 * Declares one method through which an object receives a damage amount.
 */
using UnityEngine;

public interface IDamageable
{
	void ReceiveDamage( float amount );
}
