namespace CylaNor.SDK.Data.SqlClient
{
    /// <summary>Summary description for CylaNor.SDK.Data.SqlClient</summary>

    /// <include file='Resources/NamespaceDoc.xml' path='docs/developmentStatus/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/remarks/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/status/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/history-current/*'/>

    /// <include file='Resources/NamespaceDoc.xml' path='docs/classHierarchy/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/intendedUse/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/howItWorks/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/limitations/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/requirements/*'/>
    internal class NamespaceDoc
    {
        /// <summary>Do not call!</summary>
        public NamespaceDoc() { }
    }

}
