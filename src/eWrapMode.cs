/// <summary>
/// Lists two wrap modes: ONCE, or LOOP to repeat.
/// </summary>
public enum eWrapMode
{
    ONCE,
    LOOP
};
