/// <summary>
/// Lists two orientation modes, NODE and TANGENT, for choosing orientation.
/// </summary>
public enum eOrientationMode
{
    NODE,
    TANGENT
};
