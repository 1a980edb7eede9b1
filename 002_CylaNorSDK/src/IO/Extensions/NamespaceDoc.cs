using System.Runtime.CompilerServices;

namespace CylaNor.SDK.IO.Extensions
{
    /// <summary>
    /// <p>
    /// The <b>CylaNor.SDK.IO.Extensions namespace</b> contains extensions for classes
    /// related to input and output functions such as file handling.
    /// </p>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
