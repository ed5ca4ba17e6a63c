/*
 * Declares one call that starts an object moving along a given wave path.
 */
using UnityEngine;

public interface IPathFollower
{
    void InitializePathMovement( WavePath pathToFollow );
}
