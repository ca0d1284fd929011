namespace System.Constants.Enums
{
    public enum AddOrRemove
    {
        Add,
        Remove
    }
}
