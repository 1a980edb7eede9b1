/*
 * Holds a file ID and folder ID pair as plain integers. It converts implicitly to an EdmSelItem
 * carrying the same two IDs, and it can resolve both IDs through the vault into an ExtSelItem_Obj.
 */
using EdmLib;

namespace CylaNor.SDK.EPDM
{
    public class ExtSelItem_Int
    {
        private int m_fileId;
        private int m_folderId;

        public ExtSelItem_Int(int fileId, int folderId)
        {
            m_fileId = fileId;
            m_folderId = folderId;
        }


        public int File { get => m_fileId; set => m_fileId = value; }
        public int Folder { get => m_folderId; set => m_folderId = value; }


        public static implicit operator EdmSelItem(ExtSelItem_Int selItem_Int) => new EdmSelItem { mlDocID = selItem_Int.File, mlProjID = selItem_Int.Folder };

        /// <summary>
        /// Looks up each stored ID with Vault.GetObject and casts the results to the file and
        /// folder interfaces that the object wrapper holds.
        /// </summary>
        public ExtSelItem_Obj ToExtSelItem_Obj(IEdmVault11 Vault)
        {
            IEdmFile8 file = (IEdmFile8)Vault.GetObject(EdmObjectType.EdmObject_File, File);
            IEdmFolder6 folder = (IEdmFolder6)Vault.GetObject(EdmObjectType.EdmObject_Folder, Folder);

            return new ExtSelItem_Obj(file, folder);
        }
        
    }
}
