using System.Runtime.CompilerServices;

namespace CylaNor.SDK.IO
{
    /// <summary>
    /// <p>
    /// The <b>CylaNor.SDK.IO namespace</b> contains useful classes and structures
    /// related to input and output functions such as file handling, path manipulation, etc..
    /// </p>
    /// </summary>
    internal class NamespaceDoc
    {
    }
}
