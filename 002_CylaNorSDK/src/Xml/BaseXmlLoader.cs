/*
 * Loads one XML file, validates it against an XSD schema given as a file path or as an XmlSchema,
 * and keeps the resulting XmlDocument for derived loaders to read. A derived class passes the file
 * and schema to a constructor, which loads the document through XmlHelper.GetValidXmlDocument. It
 * then finds nodes with GetXmlNode or GetXmlNodeUsingAttributeFilter and converts their attributes
 * or text with the typed Get*FromAttribute and Get*FromInnerText methods. m_xmlDocument and
 * m_xmlFilePath are the shared state, and LoadXml replaces both. Each failure the class detects
 * gets a Source of "<class>.<method>()", is written to ApplicationLog and is then thrown.
 */
using System;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace CylaNor.SDK.Xml {
    public abstract class BaseXmlLoader {
        /// <summary>
        /// Set only when a load succeeds; every lookup in this class queries it with XPath, so it
        /// is non-null once a constructor has returned.
        /// </summary>
        protected XmlDocument m_xmlDocument;
        /// <summary>
        /// Used here only in the message of GetXmlNode's missing-path error.
        /// </summary>
        protected string m_xmlFilePath;

        /// <summary>
        /// Always "CylaNor.SDK.Xml.BaseXmlLoader", because GetCurrentMethod is resolved in this
        /// class and not in the derived type.
        /// </summary>
        private string m_className;

        /// <summary>
        /// Reachable only through the this() chains below, which set m_className before any error
        /// message can use it.
        /// </summary>
        private BaseXmlLoader() {
            m_className = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName;
        }

        /// <summary>
        /// XmlHelper already wraps and logs its own failures, so one failure here is logged at both
        /// levels and reaches the caller as a plain Exception with the original nested inside.
        /// </summary>
        protected BaseXmlLoader(string xmlFilePath, string xsdFilePath, Encoding encoding = null) : this() {
            try {
                this.m_xmlFilePath = xmlFilePath;
                this.m_xmlDocument = XmlHelper.GetValidXmlDocument(xmlFilePath, xsdFilePath, encoding);
            } catch (Exception exception) {
                Exception ex = new Exception(exception.Message, exception);
                // In a constructor, DeclaringType.Name is the class name, so Source reads
                // "CylaNor.SDK.Xml.BaseXmlLoader.BaseXmlLoader()".
                ex.Source = string.Format("{0}.{1}()",
                                          this.m_className,
                                          System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }
        }

        /// <summary>
        /// LoadXml already wraps and logs, so a failure here is wrapped and logged a second time.
        /// </summary>
        protected BaseXmlLoader(string xmlFilePath, XmlSchema xmlSchema, Encoding encoding = null) : this() {
            try {
                this.LoadXml(xmlFilePath, xmlSchema, encoding);
            } catch (Exception exception) {
                Exception ex = new Exception(exception.Message, exception);
                ex.Source = string.Format("{0}.{1}()",
                                          this.m_className,
                                          System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name);

                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }
        }

        /// <summary>
        /// m_xmlFilePath is assigned first, so after a failed reload it names the new file while
        /// m_xmlDocument still holds the previous document.
        /// </summary>
        protected void LoadXml(string xmlFilePath, string xsdFilePath, Encoding encoding = null) {
            try {
                this.m_xmlFilePath = xmlFilePath;
                this.m_xmlDocument = XmlHelper.GetValidXmlDocument(xmlFilePath, xsdFilePath, encoding);
            } catch (Exception exception) {
                Exception ex = new Exception(exception.Message, exception);
                // Uses the method name, so Source reads "CylaNor.SDK.Xml.BaseXmlLoader.LoadXml()".
                ex.Source = string.Format("{0}.{1}()",
                                          this.m_className,
                                          System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }
        }

        protected void LoadXml(string xmlFilePath, XmlSchema xmlSchema, Encoding encoding = null) {
            try {
                this.m_xmlFilePath = xmlFilePath;
                this.m_xmlDocument = XmlHelper.GetValidXmlDocument(xmlFilePath, xmlSchema, encoding);
            } catch (Exception exception) {
                Exception ex = new Exception(exception.Message, exception);
                ex.Source = string.Format("{0}.{1}()",
                                          this.m_className,
                                          System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }
        }

        /// <summary>
        /// The XPath runs against the document root; a missing node throws instead of returning
        /// null, with the path and the loaded file named in the message.
        /// </summary>
        protected XmlNode GetXmlNode(string xmlPath) {
            XmlNode node = this.m_xmlDocument.SelectSingleNode(xmlPath);

            if (node == null) {
                Exception ex
                    = new Exception(Resources.UILocalization.GetString(
                                        "CylaNor_SDK_ErrorMsg_XmlPathDoesNotExistInFile",
                                        xmlPath,
                                        this.m_xmlFilePath));

                ex.Source = string.Format("{0}.{1}()",
                                          this.m_className,
                                          System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }

            return node;
        }

        protected XmlNode GetXmlNodeUsingAttributeFilter(string attributeName, string attributeValue,
                                                         params string[] nodeNames) {
            string xmlPath = this.GetXmlPath(nodeNames);

            xmlPath = string.Format("{0}[@{1}={2}]", xmlPath, attributeName, XmlNode_Ext.GetXPathLiteral(attributeValue));

            return this.GetXmlNode(xmlPath);
        }

        /// <summary>
        /// Unlike GetXmlNode, this never throws for a missing node: it returns the first match in
        /// list order, or null when the list is empty or nothing matches.
        /// </summary>
        protected XmlNode GetFirstXmlNodeFromXmlNodeList(XmlNodeList nodeList, string xmlSelect) {
            foreach (XmlNode node in nodeList) {
                XmlNode xmlNode = node.SelectSingleNode(xmlSelect);

                if (xmlNode != null) {
                    return xmlNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Example: ("A", "B", "C") builds "/A/B/C" and drops the leading slash to give "A/B/C"; a
        /// single name is returned as it is, and no names gives "".
        /// </summary>
        protected string GetXmlPath(params string[] nodeNames) {
            if (nodeNames.Length == 0) {
                return "";
            }

            if (nodeNames.Length == 1) {
                return nodeNames[0];
            }

            string xmlPath = "";

            foreach (string nodeName in nodeNames) {
                xmlPath += "/" + nodeName;
            }

            return xmlPath.Substring(1);
        }

        /// <summary>
        /// Boolean.TryParse accepts only "true" or "false" in any letter case, so "1" or "yes"
        /// raises InvalidCastException. A missing attribute has already thrown inside
        /// GetStringFromAttribute.
        /// </summary>
        protected bool GetBooleanFromAttribute(XmlNode node, string attributeName) {
            string attributeValue = this.GetStringFromAttribute(node, attributeName);
            bool returnValue;

            if (!Boolean.TryParse(attributeValue, out returnValue)) {
                InvalidCastException castException
                    = new InvalidCastException(Resources.UILocalization.GetString(
                                                   "CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType",
                                                   attributeValue,
                                                   attributeName,
                                                   node.OuterXml,
                                                   typeof (bool).ToString()));

                castException.Source = string.Format("{0}.{1}()",
                                                     this.m_className,
                                                     System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(castException);

                throw castException;
            }

            return returnValue;
        }

        /// <summary>
        /// Int32.TryParse rejects decimals and out-of-range values, for example "12.5" or
        /// "3000000000", and each becomes an InvalidCastException that names the attribute and the
        /// node's XML.
        /// </summary>
        protected int GetInt32FromAttribute(XmlNode node, string attributeName) {
            string attributeValue = this.GetStringFromAttribute(node, attributeName);
            int returnValue;

            if (!Int32.TryParse(attributeValue, out returnValue)) {
                InvalidCastException castException
                    = new InvalidCastException(Resources.UILocalization.GetString(
                                                   "CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType",
                                                   attributeValue,
                                                   attributeName,
                                                   node.OuterXml,
                                                   typeof (int).ToString()));

                castException.Source = string.Format("{0}.{1}()",
                                                     this.m_className,
                                                     System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(castException);

                throw castException;
            }

            return returnValue;
        }

        /// <summary>
        /// Whitespace-only text reaches TryParse as "", so it fails here and the message shows
        /// empty text.
        /// </summary>
        protected int GetInt32FromInnerText(XmlNode node) {
            string innerText = this.GetStringFromInnerText(node);
            int returnValue;

            if (!Int32.TryParse(innerText, out returnValue)) {
                InvalidCastException castException
                    = new InvalidCastException(Resources.UILocalization.GetString(
                                                   "CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType",
                                                   innerText,
                                                   node.OuterXml,
                                                   typeof (int).ToString()));

                castException.Source = string.Format("{0}.{1}()",
                                                     this.m_className,
                                                     System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(castException);

                throw castException;
            }

            return returnValue;
        }

        /// <summary>
        /// Same as GetInt32FromAttribute, but with the Int64 range.
        /// </summary>
        protected Int64 GetInt64FromAttribute(XmlNode node, string attributeName) {
            string attributeValue = this.GetStringFromAttribute(node, attributeName);
            Int64 returnValue;

            if (!Int64.TryParse(attributeValue, out returnValue)) {
                InvalidCastException castException
                    = new InvalidCastException(Resources.UILocalization.GetString(
                                                   "CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType",
                                                   attributeValue,
                                                   attributeName,
                                                   node.OuterXml,
                                                   typeof (Int64).ToString()));

                castException.Source = string.Format("{0}.{1}()",
                                                     this.m_className,
                                                     System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(castException);

                throw castException;
            }

            return returnValue;
        }

        /// <summary>
        /// Same as GetInt32FromInnerText, but with the Int64 range.
        /// </summary>
        protected Int64 GetInt64FromInnerText(XmlNode node) {
            string innerText = this.GetStringFromInnerText(node);
            Int64 returnValue;

            if (!Int64.TryParse(innerText, out returnValue)) {
                InvalidCastException castException
                    = new InvalidCastException(Resources.UILocalization.GetString(
                                                   "CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType",
                                                   innerText,
                                                   node.OuterXml,
                                                   typeof (Int64).ToString()));

                castException.Source = string.Format("{0}.{1}()",
                                                     this.m_className,
                                                     System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(castException);

                throw castException;
            }

            return returnValue;
        }

        /// <summary>
        /// Throws through GetAttribute when the attribute is absent; an attribute that is present
        /// but empty returns "".
        /// </summary>
        protected string GetStringFromAttribute(XmlNode node, string attributeName) {
            return this.GetAttribute(node, attributeName).InnerText;
        }

        /// <summary>
        /// Non-blank text is returned untrimmed, for example " 5 ". The integer parsers above still
        /// accept it because their default style allows surrounding whitespace.
        /// </summary>
        protected string GetStringFromInnerText(XmlNode node) {
            if (!String.IsNullOrWhiteSpace(node.InnerText))
                return node.InnerText;
            else
                return "";
        }

        /// <summary>
        /// Enum.IsDefined compares names case-sensitively, so GetEnumString first maps the input to
        /// the declared spelling. For an enum {Red, Green}, "red" becomes "Red" and parses. A
        /// numeric string such as "1" stays "1", fails IsDefined and throws. A non-enum T fails
        /// inside Enum.GetValues.
        /// </summary>
        protected T GetEnumValueFromAttribute<T>(XmlNode node, string attributeName) {
            string attributeValue = this.GetStringFromAttribute(node, attributeName);
            string enumValue = this.GetEnumString(attributeValue, typeof (T));

            if (!Enum.IsDefined(typeof (T), enumValue)) {
                InvalidCastException castException
                    = new InvalidCastException(Resources.UILocalization.GetString(
                                                   "CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType",
                                                   attributeValue,
                                                   attributeName,
                                                   node.OuterXml,
                                                   typeof (T).ToString()));

                castException.Source = string.Format("{0}.{1}()",
                                                     this.m_className,
                                                     System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(castException);

                throw castException;
            }

            return (T) Enum.Parse(typeof (T), enumValue, true);
        }

        /// <summary>
        /// Returns the first declared name, in Enum.GetValues order, that equals the input ignoring
        /// case; otherwise it returns the input unchanged so that IsDefined rejects it.
        /// </summary>
        private string GetEnumString(string input, Type enumType) {
            foreach (object enumValue in Enum.GetValues(enumType)) {
                if (enumValue.ToString().Equals(input, StringComparison.InvariantCultureIgnoreCase)) {
                    return enumValue.ToString();
                }
            }

            return input;
        }

        /// <summary>
        /// The attribute is looked up by exact name. XmlNode.Attributes is null for non-element
        /// nodes, so such a node fails on this line before the null check.
        /// </summary>
        protected XmlAttribute GetAttribute(XmlNode node, string attributeName) {
            XmlAttribute attribute = node.Attributes[attributeName];

            if (attribute == null) {
                Exception ex
                    = new Exception(Resources.UILocalization.GetString(
                                        "CylaNor_SDK_ErrorMsg_XmlNodeDoesNotContainAttribute",
                                        node.OuterXml,
                                        attributeName));

                ex.Source = string.Format("{0}.{1}()",
                                          this.m_className,
                                          System.Reflection.MethodBase.GetCurrentMethod().Name);

                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }

            return attribute;
        }
    }

    class NamespaceDoc
    {
    }
}
