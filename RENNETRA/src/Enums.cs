/// <summary>
/// Nine screen anchor positions, ordered row by row from the upper left, and four HTTP verbs.
/// </summary>
public enum ScreenPosition
{
    UpperLeft,
    UpperMiddle,
    UpperRight,
    Left,
    Middle,
    Right,
    LowerLeft,
    LowerMiddle,
    LowerRight
}

public enum HttpMethod
{
    GET,
    POST,
    DELETE,
    PUT
};
