namespace CylaNor.SDK.ServiceDebuggerHelper
{
  /// <summary>
  ///   The namespace contains classes which help to leverage Windows Services debugging.
  /// </summary>
  class NamespaceDoc
  {
  }
}
