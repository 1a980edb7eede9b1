namespace CylaNor.SDK.IO
{
    /// <summary>
    /// A value type: copies are independent, and unset fields are null and 0.
    /// </summary>
    public struct EmbeddedIconInfo
    {
        ///<summary>The path to the file.</summary>
        ///
        public string FileName;

        public int IconIndex;
    }
}
