/*
 * Pairs an OnDestroyed event, for subscribers, with a Destroyed method to implement.
 */
using System;
using UnityEngine;

public interface IDestroyable
{
	event Action OnDestroyed;
	void Destroyed();
}
