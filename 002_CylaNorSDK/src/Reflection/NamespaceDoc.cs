namespace CylaNor.SDK.Reflection
{
  /// <summary>
  ///   The namespace contains classes that can enhance the functionalities of .NET System.Reflection namespace.
  /// </summary>
  class NamespaceDoc
  {
  }
}
