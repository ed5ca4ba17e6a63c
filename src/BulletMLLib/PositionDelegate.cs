using System;
using UnityEngine;

namespace BulletMLLib
{
    /// <summary>
    /// Delegate Position
    /// </summary>
    public delegate Vector2 PositionDelegate();
}
