namespace CylaNor.SDK.Data
{
    /// <summary>This namespace contains classes to handling .NET and Windows COM data and databases.</summary>
    ///<para>
    /// This namespace is used to manage all data and database connection releted task inside .NET.
    ///</para>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/developmentStatus/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/remarks/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/status/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/history-current/*'/>

    /// <include file='Resources/NamespaceDoc.xml' path='docs/classHierarchy/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/intendedUse/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/howItWorks/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/limitations/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/requirements/*'/>
    /// <include file='Resources/NamespaceDoc.xml' path='docs/History/Data/*'/>
    internal class NamespaceDoc
    {
        /// <summary>Do not call!</summary>
        public NamespaceDoc() { }
    }

}
