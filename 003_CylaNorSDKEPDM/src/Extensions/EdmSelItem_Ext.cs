using EdmLib;

namespace CylaNor.SDK.EPDM.Extensions
{
    /// <summary>
    /// Converts an EdmSelItem into the SDK's own selection item types.
    /// </summary>
    public static class EdmSelItem_Ext
    {
        public static ExtSelItem_Int ToExtSelItem_Int(this EdmSelItem selItem)
        {
            return new ExtSelItem_Int(selItem.mlDocID, selItem.mlProjID);
        }

        public static ExtSelItem_Obj ToExtSelItem_Obj(this EdmSelItem selItem, IEdmVault11 vault)
        {
            return ExtSelItem_Obj.GetFromEdmSelItem(selItem, vault);
        }
    }
}
