namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Contains classes and methods that allows accessing specific EPDM data.
    /// </summary>
    class NamespaceDoc
    {
    }
}
