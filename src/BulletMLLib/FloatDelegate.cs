namespace BulletMLLib
{
    /// <summary>
    /// Delegate float
    /// </summary>
    public delegate float FloatDelegate();
}
