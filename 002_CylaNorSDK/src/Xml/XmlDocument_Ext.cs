/*
 * Adds extension methods on XmlDocument that find a single node or a node list by XPath, or by
 * node names joined with XmlHelper.GetXmlPath. Each public path first checks the document through
 * ValidateDocumentParameter, so a null document raises ArgumentNullException. A missing single
 * node is logged and thrown rather than returned as null.
 */
using System;
using System.Text;
using System.Xml;

namespace CylaNor.SDK.Xml {
    public static class XmlDocument_Ext {
        public static XmlNode GetXmlNodeUsingAttributeFilter(this XmlDocument document, string attributeName,
                                                             string attributeValue, params string[] nodeNames) {
            string xmlPath = XmlHelper.GetXmlPath(nodeNames);

            // The value is placed between single quotes as given; for example ("id", "7", "Root",
            // "Item") gives "Root/Item[@id='7']".
            xmlPath = string.Format("{0}[@{1}='{2}']", xmlPath, attributeName, attributeValue);

            return document.GetXmlNode(xmlPath);
        }

        public static XmlNode GetXmlNode(this XmlDocument document, params string[] nodeNames) {
            string xmlPath = XmlHelper.GetXmlPath(nodeNames);

            return document.GetXmlNode(xmlPath);
        }

        public static XmlNode GetXmlNode(this XmlDocument document, string xmlPath) {
            // Extension methods can be called on a null reference, so this check makes a null
            // document raise ArgumentNullException that names this method, instead of
            // NullReferenceException.
            ValidateDocumentParameter(document, System.Reflection.MethodBase.GetCurrentMethod().Name);

            XmlNode node = document.SelectSingleNode(xmlPath);

            if (node == null) {
                Exception ex
                    = new Exception(Resources.UILocalization.GetString(
                                        "CylaNor_SDK_ErrorMsg_XmlPathDoesNotExist",
                                        xmlPath));

                // Uses the short type name, so Source reads "XmlDocument_Ext.GetXmlNode()".
                ex.Source = string.Format("{0}.{1}()",
                                          System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                          System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }
            
            return node;
        }

        public static XmlNodeList GetXmlNodeList(this XmlDocument document, params string[] nodeNames) {
            string xmlPath = XmlHelper.GetXmlPath(nodeNames);

            return document.GetXmlNodeList(xmlPath);
        }

        /// <summary>
        /// SelectNodes returns an empty list when nothing matches, so a path with no matches does
        /// not throw here; callers must check Count.
        /// </summary>
        public static XmlNodeList GetXmlNodeList(this XmlDocument document, string xmlPath) {
            ValidateDocumentParameter(document, System.Reflection.MethodBase.GetCurrentMethod().Name);

            XmlNodeList nodeList = document.SelectNodes(xmlPath);

            if (nodeList == null) {
                Exception ex
                    = new Exception(Resources.UILocalization.GetString(
                                        "CylaNor_SDK_ErrorMsg_XmlPathDoesNotExist",
                                        xmlPath));

                ex.Source = string.Format("{0}.{1}()",
                                          System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                          System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }

            return nodeList;
        }

        /// <summary>
        /// The caller's name is passed in so that the message and Source, for example
        /// "XmlDocument_Ext.GetXmlNodeList()", point to the public method rather than to this
        /// helper.
        /// </summary>
        private static void ValidateDocumentParameter(this XmlDocument document, string methodName) {
            if (document == null) {
                string argDocNull = Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull", methodName);

                ArgumentNullException ex = new ArgumentNullException("document", argDocNull);
                ex.Source = string.Format("{0}.{1}()",
                                          System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                          methodName);

                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }
        }
    }
}
