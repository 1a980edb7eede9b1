namespace CylaNor.SDK.Text
{
  /// <summary>
  ///   The namespace contains auxiliary classes for formatting strings.
  /// </summary>
  class NamespaceDoc
  {
  }
}
