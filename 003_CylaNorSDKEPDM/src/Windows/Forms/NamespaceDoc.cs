namespace CylaNor.SDK.EPDM.Windows.Forms
{
  /// <summary>
  /// Documentation class for the namespace.
  /// </summary>
  /// <exclude />
  class NamespaceDoc { }
}
