/*
 * Converts lists of EdmSelItem into lists of ExtSelItem_Int or ExtSelItem_Obj by calling the
 * per-item conversion on each element, in order. An empty list gives an empty list.
 */
using EdmLib;
using System.Collections.Generic;

namespace CylaNor.SDK.EPDM.Extensions
{
    public static class List_EdmSelItem_Ext
    {
        public static List<ExtSelItem_Int> ToExtSelItem_IntList(this List<EdmSelItem> list)
        {
            List<ExtSelItem_Int> extSelItem_IntList = new List<ExtSelItem_Int>();
            foreach (EdmSelItem edmSelItem in list)
            {
                extSelItem_IntList.Add(edmSelItem.ToExtSelItem_Int());
            }
            return extSelItem_IntList;
        }

        /// <summary>
        /// The same vault is passed unchanged to every item's ToExtSelItem_Obj call.
        /// </summary>
        public static List<ExtSelItem_Obj> ToExtSelItem_ObjList(this List<EdmSelItem> list, IEdmVault11 Vault)
        {
            List<ExtSelItem_Obj> extSelItem_ObjList = new List<ExtSelItem_Obj>();
            foreach (EdmSelItem edmSelItem in list)
            {
                extSelItem_ObjList.Add(edmSelItem.ToExtSelItem_Obj(Vault));
            }
            return extSelItem_ObjList;
        }
    }
}
