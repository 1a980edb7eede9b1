/*
 * Wraps a selection as a file object and a folder object, and converts it to and from the ID-based
 * forms. GetFromEdmSelItem resolves an EdmSelItem's document and project IDs into objects through
 * vault extension methods. The implicit operators convert back by reading each object's ID.
 * Equality compares those IDs, not the object references.
 */
using EdmLib;
using CylaNor.SDK.EPDM.Extensions;
using System;

namespace CylaNor.SDK.EPDM
{
    /// <summary>
    /// Additional structure to <see cref="EdmLib.EdmSelItem"/> to provide more convenience.
    /// </summary>
    public class ExtSelItem_Obj : IEquatable<ExtSelItem_Obj>
    {
        private IEdmFile8 m_file;
        private IEdmFolder6 m_folder;

        public ExtSelItem_Obj(IEdmFile8 file, IEdmFolder6 folder)
        {
            m_file = file;
            m_folder = folder;
        }


        public IEdmFile8 File { get => m_file; set => m_file = value; }
        public IEdmFolder6 Folder { get => m_folder; set => m_folder = value; }

        
        /// <summary>
        /// Returns selection wrapped to <see cref="ExtSelItem_Obj"/>.
        /// </summary>
        /// <param name="SelItem"></param>
        /// <returns></returns>
        public static ExtSelItem_Obj GetFromEdmSelItem(EdmSelItem SelItem, IEdmVault11 Vault)
        {
            IEdmFile8 file = Vault.GetFileObject(SelItem.mlDocID);
            IEdmFolder6 folder = Vault.GetFolderObject(SelItem.mlProjID);

            return new ExtSelItem_Obj(file, folder);
        }


        /// <summary>
        /// Both conversions read File.ID and Folder.ID, so they throw NullReferenceException if
        /// either wrapped object is null.
        /// </summary>
        public static implicit operator EdmSelItem(ExtSelItem_Obj selItem_Obj) => new EdmSelItem { mlDocID = selItem_Obj.File.ID, mlProjID = selItem_Obj.Folder.ID };
        public static implicit operator ExtSelItem_Int(ExtSelItem_Obj selItem_Obj) => new ExtSelItem_Int(selItem_Obj.File.ID, selItem_Obj.Folder.ID);


        /// <summary>
        /// Two items are equal when their file IDs and folder IDs both match, even if they wrap
        /// different object instances.
        /// </summary>
        public bool Equals(ExtSelItem_Obj obj)
        {
            if (File.ID == obj.File.ID && Folder.ID == obj.Folder.ID)
            {
                return true;
            }
            return false;
        }
    }
}
