/// <summary>
/// Lists three end point modes: AUTO, AUTOCLOSED and EXPLICIT.
/// </summary>
public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
};
