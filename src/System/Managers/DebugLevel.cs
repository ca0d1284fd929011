namespace System.Managers
{
    public enum DebugLevel
    {
        None
    }
}
