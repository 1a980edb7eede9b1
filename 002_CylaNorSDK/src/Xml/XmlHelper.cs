using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace CylaNor.SDK.Xml {
    public static class XmlHelper {
        #region Private Variables
        /// <summary>
        /// Error list of the current validation. Each ValidateXmlDocument call replaces it; it is
        /// kept per thread, so validations running at the same time on different threads keep
        /// their own errors.
        /// </summary>
        [ThreadStatic]
        private static List<string> m_xmlValidationErrors;
        #endregion Private Variables

        #region Retrieve Streams, Strings, or XmlDocuments from XML Files or Streams
        /// <summary>
        /// Returns the given file as a stream and throws an exception if it cannot do so.
        /// </summary>
        /// <param name="filePath">Full path to the given file.</param>
        /// <param name="encoding">Encoding of the file - leave blank for UTF-8.</param>
        /// <returns>Stream of file content.</returns>
        public static Stream GetFileContentAsStream(string filePath, Encoding encoding = null) {
            string methodName = string.Format("{0}.{1}()",
                                              System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

            try {
                string fileText = GetFileContentAsString(filePath, encoding);
                Stream stream = null;
                // The text is re-encoded with the same encoding used to read it, or with UTF-8,
                // which File.ReadAllText uses when none is given. The XML parser then sees
                // bytes that match the declared encoding only if that declaration agrees with the
                // encoding used here.
                if (encoding == null) {
                    stream = new MemoryStream(Encoding.UTF8.GetBytes(fileText));
                } else {
                    stream = new MemoryStream(encoding.GetBytes(fileText));
                }

                return stream;
            } catch (Exception exception) {
                exception.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(exception);

                throw exception;
            }
        }

        /// <summary>
        /// Returns the given file as a string and throws an exception if it cannot do so.
        /// </summary>
        /// <param name="filePath">Full path to the given file.</param>
        /// <param name="encoding">Encoding of the file - leave blank for system default.</param>
        /// <returns>String of file content.</returns>
        public static string GetFileContentAsString(string filePath, Encoding encoding = null) {
            string methodName = string.Format("{0}.{1}()",
                                              System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name,
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

            if (!File.Exists(filePath)) {
                Exception ex = new Exception(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_FileDoesNotExist", filePath));
                ex.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }

            try {
                string xmlFileText = "";

                if (encoding == null) {
                    xmlFileText = File.ReadAllText(filePath);
                } else {
                    xmlFileText = File.ReadAllText(filePath, encoding);
                }

                return xmlFileText;
            } catch (Exception exception) {
                exception.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(exception);

                throw exception;
            }
        }

        /// <summary>
        /// Takes the given XML file path and XSD schema and returns - if valid - the XmlDocument representation of the given XML file.
        /// </summary>
        /// <param name="xmlFilePath">Full path to the XML file.</param>
        /// <param name="xmlSchema">XSD Xml Schema.</param>
        /// <param name="encoding">Encoding of the XML file - leave blank for UTF-8.</param>
        /// <returns>XmlDocument of the given XML file.</returns>
        public static XmlDocument GetValidXmlDocument(string xmlFilePath, XmlSchema xmlSchema, Encoding encoding = null) {
            string methodName = string.Format("{0}.{1}()",
                                              System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

            try {
                return GetValidXmlDocument(GetFileContentAsStream(xmlFilePath, encoding), xmlSchema);
            } catch (XmlSchemaValidationException ex1) {
                Exception ex2 = new Exception(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorValidatingXmlFile", xmlFilePath, ex1.Message), ex1);
                ex2.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex2);

                throw ex2;
            } catch (Exception ex) {
                Exception ex2 = new Exception(ex.Message, ex);
                ex2.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex2);

                throw ex2;
            }
        }

        /// <summary>
        /// Takes the given XML and XSD file paths and returns - if valid - the XmlDocument representation of the given XML file.
        /// </summary>
        /// <param name="xmlFilePath">Full path to the XML file.</param>
        /// <param name="xsdFilePath">Full path to the XSD file.</param>
        /// <param name="encoding">Encoding of the XML and XSD files - leave blank for UTF-8.</param>
        /// <returns>XmlDocument of the given XML file.</returns>
        public static XmlDocument GetValidXmlDocument(string xmlFilePath, string xsdFilePath, Encoding encoding = null) {
            string methodName = string.Format("{0}.{1}()",
                                              System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

            try {
                Stream xmlStream = GetFileContentAsStream(xmlFilePath, encoding);
                // The XSD is read with the same encoding as the XML. A null event handler means
                // schema syntax errors throw.
                XmlSchema xmlSchema = XmlSchema.Read(GetFileContentAsStream(xsdFilePath, encoding), null);

                return GetValidXmlDocument(xmlStream, xmlSchema);
            } catch (XmlSchemaValidationException ex1) {
                Exception ex2 = new Exception(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorValidatingXmlFileUsingXsdFile", xmlFilePath, xsdFilePath, ex1.Message), ex1);
                ex2.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex2);

                throw ex2;
            } catch (Exception ex) {
                Exception ex2 = new Exception(ex.Message, ex);
                ex2.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex2);

                throw ex2;
            }
        }

        /// <summary>
        /// Takes the XML input stream and the given XSD schema and returns - if valid - the XmlDocument representation of the given XmlStream.
        /// </summary>
        /// <param name="xmlStream">Stream of the XML content.</param>
        /// <param name="xmlSchema">XSD Xml Schema.</param>
        /// <returns>XmlDocument of the given XML stream.</returns>
        public static XmlDocument GetValidXmlDocument(Stream xmlStream, XmlSchema xmlSchema) {
            string methodName = string.Format("{0}.{1}()",
                                              System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

            try {
                // Validation reads the stream to the end and rewinds it in its finally block, so
                // GetXmlDocument can load the same stream afterwards. The rewind is why this order
                // works.
                ValidateXmlDocument(xmlStream, xmlSchema);

                return GetXmlDocument(xmlStream);
            } catch (XmlSchemaValidationException ex1) {
                // This keeps the XmlSchemaValidationException type, so the path-based callers
                // above can catch it and add the file names.
                XmlSchemaValidationException ex2 = new XmlSchemaValidationException(ex1.Message, ex1);
                ex2.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex2);

                throw ex2;
            } catch (Exception ex) {
                Exception ex2 = new Exception(ex.Message, ex);
                ex2.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex2);

                throw ex2;
            }
        }

        /// <summary>
        /// Returns the given XML file as an XmlDocument.
        /// </summary>
        /// <param name="xmlFilePath">Full path to the XML file.</param>
        /// <param name="encoding">Encoding of the XML file - leave blank for UTF-8.</param>
        /// <returns>XmlDocument of the given XML file.</returns>
        public static XmlDocument GetXmlDocument(string xmlFilePath, Encoding encoding = null) {
            string methodName = string.Format("{0}.{1}()",
                                              System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

            try {
                return GetXmlDocument(GetFileContentAsStream(xmlFilePath, encoding));
            } catch (Exception exception) {
                exception.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(exception);

                throw exception;
            }
        }

        /// <summary>
        /// Returns the XML stream as an XmlDocument.
        /// </summary>
        /// <param name="xmlStream">Stream of the XML content.</param>
        /// <returns>XmlDocument of the given XML stream.</returns>
        public static XmlDocument GetXmlDocument(Stream xmlStream) {
            string methodName = string.Format("{0}.{1}()",
                                              System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

            try {
                XmlDocument document = new XmlDocument();
                // With no resolver, external entities and DTD references are not fetched when
                // loading.
                document.XmlResolver = null;

                document.Load(xmlStream);

                return document;
            } catch (Exception exception) {
                exception.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(exception);

                throw exception;
            }
        }

        /// <summary>
        /// Takes the given XML file path, XSD schema and encoding and throws an exception if the given XML file is not valid.
        /// </summary>
        /// <param name="xmlFilePath">Full path to the XML file.</param>
        /// <param name="xmlSchema">Xsd Xml Schema the document should be validated against.</param>
        /// <param name="encoding">Encoding of the XML file - leave blank for UTF-8.</param>
        public static void ValidateXmlDocument(string xmlFilePath, XmlSchema xmlSchema, Encoding encoding = null) {
            string methodName = string.Format("{0}.{1}()",
                                              System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

            try {
                ValidateXmlDocument(GetFileContentAsStream(xmlFilePath, encoding), xmlSchema);
            } catch (XmlSchemaValidationException ex1) {
                Exception ex2 = new Exception(Resources.UILocalization.GetString("CylaNor_SDK_ErrorMsg_ErrorValidatingXmlFile", xmlFilePath, ex1.Message), ex1);
                ex2.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex2);

                throw ex2;
            } catch (Exception ex) {
                Exception ex2 = new Exception(ex.Message, ex);
                ex2.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex2);

                throw ex2;
            }
        }

        /// <summary>
        /// Takes the given XML input stream and XSD schema and throws an exception if the given XML input stream is not valid.
        /// </summary>
        /// <param name="xmlStream">Stream of the XML content.</param>
        /// <param name="xmlSchema">Xsd Xml Schema the document should be validated against.</param>
        public static void ValidateXmlDocument(Stream xmlStream, XmlSchema xmlSchema) {
            string methodName = string.Format("{0}.{1}()",
                                              System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName,
                                              System.Reflection.MethodBase.GetCurrentMethod().Name);

            // This must be reset before reading, because the handler appends to whatever list is
            // current.
            m_xmlValidationErrors = new List<string>();

            try {
                // Process the given xsd schema
                XmlSchemaSet schemaSet = new XmlSchemaSet();
                schemaSet.Add(xmlSchema);
                // Compile surfaces schema errors before any XML is read.
                schemaSet.Compile();

                XmlReaderSettings settings = new XmlReaderSettings();
                settings.Schemas.Add(xmlSchema);
                settings.ValidationType = ValidationType.Schema;
                // With a handler attached, validation errors and warnings are collected instead of
                // thrown, so all of them can be reported together.
                settings.ValidationEventHandler += new ValidationEventHandler(XmlValidation_ValidationEventHandler);

                using (System.Xml.XmlReader xmlReader = System.Xml.XmlReader.Create(xmlStream, settings)) {
                    while (xmlReader.Read()) ;
                }
            } catch (Exception ex) {
                Exception ex2 = new Exception(ex.Message, ex);
                ex2.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex2);

                throw ex2;
            } finally {
                // This rewinds even after a failure, so the caller's stream is reusable either
                // way.
                xmlStream.Position = 0;
            }

            // Warnings are added to the list too, so a document that has only warnings is still
            // rejected.
            if (m_xmlValidationErrors.Count > 0) {
                // Throw validation exception
                StringBuilder sb = new StringBuilder();

                foreach (string error in m_xmlValidationErrors) {
                    sb.AppendLine(error);
                }

                XmlSchemaValidationException ex = new XmlSchemaValidationException(sb.ToString());
                ex.Source = methodName;
                Diagnostics.ApplicationLog.WriteException(ex);

                throw ex;
            }
        }

        private static void XmlValidation_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e) {
            IXmlLineInfo lineInfo = sender as IXmlLineInfo;

            XmlReader xmlReader = sender as XmlReader;

            if (lineInfo != null && lineInfo.HasLineInfo()) {
                // Each error is formatted as "L=line;P=pos;[Severity][NodeType = "name"]:
                // message". The reader's current node is what was being read when the event fired.
                m_xmlValidationErrors.Add(string.Format("L={0};P={1};[{2}][{3} = \"{4}\"]: {5}",
                                                        lineInfo.LineNumber, lineInfo.LinePosition,
                                                        e.Severity,
                                                        xmlReader.NodeType, xmlReader.LocalName,
                                                        e.Message));
            } else {
                m_xmlValidationErrors.Add(string.Format("[{0}][{1} = \"{2}\"]: {3}",
                                                        e.Severity,
                                                        xmlReader.NodeType, xmlReader.LocalName,
                                                        e.Message));
            }
        }
        #endregion Retrieve Streams, Strings, or XmlDocuments from XML Files or Streams

        #region Misc Helper Methods
        /// <summary>
        /// Takes a list of strings and - if it is > 1 string - adds a '/' delimeter between each element of the list.
        /// </summary>
        /// <param name="nodeNames">List of strings to concatinate together.</param>
        /// <returns>Concatinated string seperated with /.</returns>
        public static string GetXmlPath(params string[] nodeNames) {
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
        #endregion Misc Helper Methods
    }
}
