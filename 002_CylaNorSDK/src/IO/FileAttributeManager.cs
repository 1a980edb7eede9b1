using System.IO;

namespace CylaNor.SDK.IO
{
    /// <summary>
    /// This class manages the file attributes ReadOnly, Hidden, Archive, System.
    /// </summary>
    public static class FileAttributeManager
    {
        /// <summary>
        /// Returns true if a file has an Archive attribute.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to check.
        /// </param>
        /// <returns>
        /// True if the file exists and has the Archive attribute, false otherwise.
        /// </returns>
        public static bool HasArchiveAttribute(string filePath)
        {
            return GetAttributeValue(filePath, FileAttributes.Archive);
        }


        /// <summary>
        /// Returns true if a file has a Hidden attribute.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to check.
        /// </param>
        /// <returns>
        /// True if the file exists and has the Hidden attribute, false otherwise.
        /// </returns>
        public static bool HasHiddenAttribute(string filePath)
        {
            return GetAttributeValue(filePath, FileAttributes.Hidden);
        }


        /// <summary>
        /// Returns true if a file has a ReadOnly attribute.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to check.
        /// </param>
        /// <returns>
        /// True if the file exists and has the ReadOnly attribute, false otherwise.
        /// </returns>
        public static bool HasReadOnlyAttribute(string filePath)
        {
            return GetAttributeValue(filePath, FileAttributes.ReadOnly);
        }


        /// <summary>
        /// Returns true if a file has a System attribute.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to check.
        /// </param>
        /// <returns>
        /// True if the file exists and has the System attribute, false otherwise.
        /// </returns>
        public static bool HasSystemAttribute(string filePath)
        {
            return GetAttributeValue(filePath, FileAttributes.System);
        }

        /// <summary>
        /// Removes all the attributes of a file and set the file to be normal.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to change.
        /// </param>
        /// <returns>
        /// True if the file exists and all attributes could be removed, false otherwise.
        /// </returns>
        public static bool RemoveAllAttributes(string filePath)
        {
            // File.Exists is false for directories, so every method here returns false for a
            // folder path.
            if (!File.Exists(filePath))
            {
                return false;
            }
            try
            {
                // Normal is only valid on its own, so this clears ReadOnly, Hidden, System and
                // Archive together.
                File.SetAttributes(filePath, FileAttributes.Normal);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removes the Archive attribute of a given file.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to change.
        /// </param>
        /// <returns>
        /// True if the file exists and the attribute could be removed, false otherwise.
        /// </returns>
        public static bool RemoveArchiveAttribute(string filePath)
        {
            return RemoveAttributeValue(filePath, FileAttributes.Archive);
        }


        /// <summary>
        /// Removes the Hidden attribute of a given file.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to change.
        /// </param>
        /// <returns>
        /// True if the file exists and the attribute could be removed, false otherwise.
        /// </returns>
        public static bool RemoveHiddenAttribute(string filePath)
        {
            return RemoveAttributeValue(filePath, FileAttributes.Hidden);
        }


        /// <summary>
        /// Removes the ReadOnly attribute of a given file.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to change.
        /// </param>
        /// <returns>
        /// True if the file exists and the attribute could be removed, false otherwise.
        /// </returns>
        public static bool RemoveReadOnlyAttribute(string filePath)
        {
            return RemoveAttributeValue(filePath, FileAttributes.ReadOnly);
        }


        /// <summary>
        /// Removes the System attribute of a given file.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to change.
        /// </param>
        /// <returns>
        /// True if the file exists and the attribute could be removed, false otherwise.
        /// </returns>
        public static bool RemoveSystemAttribute(string filePath)
        {
            return RemoveAttributeValue(filePath, FileAttributes.System);
        }


        /// <summary>
        /// Sets the Archive attribute of a given file.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to change.
        /// </param>
        /// <returns>
        /// True if the file exists and the attribute could be set, false otherwise.
        /// </returns>
        public static bool SetArchiveAttribute(string filePath)
        {
            return SetAttributeValue(filePath, FileAttributes.Archive);
        }


        /// <summary>
        /// Sets the Hidden attribute of a given file.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to change.
        /// </param>
        /// <returns>
        /// True if the file exists and the attribute could be set, false otherwise.
        /// </returns>
        public static bool SetHiddenAttribute(string filePath)
        {
            return SetAttributeValue(filePath, FileAttributes.Hidden);
        }


        /// <summary>
        /// Sets the ReadOnly attribute of a given file.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to change.
        /// </param>
        /// <returns>
        /// True if the file exists and the attribute could be set, false otherwise.
        /// </returns>
        public static bool SetReadOnlyAttribute(string filePath)
        {
            return SetAttributeValue(filePath, FileAttributes.ReadOnly);
        }


        /// <summary>
        /// Sets the System attribute of a given file.
        /// </summary>
        /// <param name="filePath">
        /// The path of the file to change.
        /// </param>
        /// <returns>
        /// True if the file exists and the attribute could be set, false otherwise.
        /// </returns>
        public static bool SetSystemAttribute(string filePath)
        {
            return SetAttributeValue(filePath, FileAttributes.System);
        }


        private static bool GetAttributeValue(string filePath, FileAttributes attributeType)
        {
            // Returns false for a missing file or a directory before GetAttributes is called.
            if (!File.Exists(filePath))
            {
                return false;
            }

            // Masking and comparing with the flag itself gives true only when every bit of
            // attributeType is set.
            if ((File.GetAttributes(filePath) & attributeType) == attributeType)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        private static bool RemoveAttributeValue(string filePath, FileAttributes attributeType)
        {
            // A missing file or a directory counts as failure, not as "attribute already absent".
            if (!File.Exists(filePath))
            {
                return false;
            }

            // When the attribute is already absent, nothing is written and the method returns
            // true.
            if ((File.GetAttributes(filePath) & attributeType) == attributeType)
            {
                try
                {
                    // Subtracting the flag clears it only because the check above proves the bit
                    // is set. Example: ReadOnly|Archive (0x21) minus Archive (0x20) gives ReadOnly
                    // (0x01).
                    File.SetAttributes(filePath, (FileAttributes)(File.GetAttributes(filePath) - attributeType));
                }
                catch 
                {  
                    return false; 
                }
            }
            return true;
        }


        private static bool SetAttributeValue(string filePath, FileAttributes attributeType)
        {
            if (!File.Exists(filePath))
            {
                return false;
            }

            // An attribute that is already set is left alone and counts as success.
            if ((File.GetAttributes(filePath) & attributeType) != attributeType)
            {
                try
                {
                    // OR keeps every other attribute and adds only the requested one.
                    File.SetAttributes(filePath, File.GetAttributes(filePath) | attributeType);
                }
                catch 
                {  
                    return false;
                }
            }
            return true;
        }

    }

}
