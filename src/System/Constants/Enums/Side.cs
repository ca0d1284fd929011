namespace System.Constants.Enums
{
    public enum Side
    {
        None,
        Top,
        Right,
        Bottom,
        Left
    }
}
