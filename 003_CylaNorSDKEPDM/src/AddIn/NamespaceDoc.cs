namespace CylaNor.SDK.EPDM.AddIn
{
    /// <summary>
    /// Documentation anchor for the add-in namespace.
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
