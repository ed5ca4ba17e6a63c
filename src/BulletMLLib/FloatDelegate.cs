namespace BulletMLLib
{
    /// <summary>
    /// Delegete float
    /// </summary>
    public delegate float FloatDelegate();
}
