namespace SelbeTia
{
    /// <summary>
    /// Specifies the visibility mode of the add-in (the type of SelbeTia.Mode).
    /// </summary>
    public enum VisibilityMode
    {
    }
}
