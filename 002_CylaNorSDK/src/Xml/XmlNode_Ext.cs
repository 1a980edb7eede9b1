/*
 * Extension methods on XmlNode that read an attribute, the inner text or the node name and convert
 * it to Boolean, Int32, Int64, Single, Double, an enum or a string, plus XPath-based selection of
 * child nodes. Most typed reads come in three parts: a public Get method that logs and throws on
 * failure, a public TryToGet method that calls the private overload with logging off and returns a
 * default on any exception, and the private overload that does the work under a logException flag.
 * Attribute reads go through GetAttribute and inner-text reads through GetStringFromInnerText, and
 * both check the node with ValidateNodeParameter first. Failures build a message from
 * UILocalization, set Source to "Type.Method()" and write to ApplicationLog only when logging is
 * on.
 */
using System;
using System.Linq;
using System.Xml;

using CylaNor.SDK.Diagnostics;
using CylaNor.SDK.Resources;


namespace CylaNor.SDK.Xml
{
  public static class XmlNode_Ext
  {
    public static Boolean AttributeExists(this XmlNode node, String name)
    {
      // The null check always logs here, since this method has no silent variant.
      ValidateNodeParameter( node, System.Reflection.MethodBase.GetCurrentMethod().Name, true);
      // The Attributes indexer returns null for a missing name, so a missing attribute gives false
      // instead of an exception.
      return (node.Attributes[name] != null);
    }

    public static bool TryToGetBooleanFromAttribute(this XmlNode node, String name, bool defaultValue = false)
    {
      // Any exception is swallowed, whether from a null node, a missing attribute or text that
      // does not parse, and logException is false, so nothing reaches the log.
      try
      {
        return GetBooleanFromAttribute(node, name, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static bool GetBooleanFromAttribute(this XmlNode node, String name)
    {
      return GetBooleanFromAttribute( node, name, true);
    }
    private static bool GetBooleanFromAttribute(this XmlNode node, String name, bool logException)
    {
      // This call throws for a null node or a missing attribute, so parsing below only ever sees
      // the text of an existing attribute.
      String strValue = GetStringFromAttribute( node, name, logException);

      Boolean tempValue;
      // Boolean.TryParse accepts "true" or "false" in any case and ignores surrounding whitespace,
      // but rejects "1", "0" or "yes", which end in the exception below.
      Boolean success = Boolean.TryParse(strValue, out tempValue);
      if (success == false)
      {
        // Message arguments are the raw value, the attribute name, the node's OuterXml and the
        // target type name.
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType", strValue, name, node.OuterXml, typeof(Boolean).ToString()));
        // GetCurrentMethod here yields this private overload, so Source reads
        // "XmlNode_Ext.GetBooleanFromAttribute()" whichever public method was called.
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static Int32 TryToGetInt32FromAttribute(this XmlNode node, String name, Int32 defaultValue)
    {
      try
      {
        return GetInt32FromAttribute(node, name, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static Int32 GetInt32FromAttribute(this XmlNode node, String name)
    {
      return GetInt32FromAttribute( node, name, true);
    }
    private static Int32 GetInt32FromAttribute(this XmlNode node, String name, bool logException)
    {
      String strValue = GetStringFromAttribute( node, name, logException);

      Int32 tempValue;
      // Int32.TryParse uses the current culture and fails on overflow, so "3000000000" becomes an
      // InvalidCastException rather than a wrapped value.
      if (Int32.TryParse( strValue, out tempValue) == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType", strValue, name, node.OuterXml, typeof(Int32).ToString()));
        exceptionToThrow.Source = String.Format( "{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static Int64 TryToGetInt64FromAttribute(this XmlNode node, String name, Int64 defaultValue)
    {
      try
      {
        return GetInt64FromAttribute(node, name, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static Int64 GetInt64FromAttribute(this XmlNode node, String name)
    {
      return GetInt64FromAttribute( node, name, true);
    }
    private static Int64 GetInt64FromAttribute(this XmlNode node, String name, bool logException)
    {
      String strValue = GetStringFromAttribute( node, name, logException);

      Int64 tempValue;
      if (Int64.TryParse( strValue, out tempValue) == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType", strValue, name, node.OuterXml, typeof(Int64).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static Single TryToGetFloatFromAttribute(this XmlNode node, String name, Single defaultValue)
    {
      try
      {
        return GetFloatFromAttribute(node, name, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static float GetFloatFromAttribute(this XmlNode node, String name)
    {
      return GetFloatFromAttribute( node, name, true);
    }
    private static Single GetFloatFromAttribute(this XmlNode node, String name, bool logException)
    {
      String strValue = GetStringFromAttribute( node, name, logException);

      Single tempValue;
      // Single.TryParse follows the current culture's decimal and group separators, so the same
      // attribute text can parse to different values, or fail, on machines with different regional
      // settings.
      if (Single.TryParse( strValue, out tempValue) == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType", strValue, name, node.OuterXml, typeof(Single).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static Double TryToGetDoubleFromAttribute(this XmlNode node, String name, Double defaultValue)
    {
      try
      {
        return GetDoubleFromAttribute(node, name, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static Double GetDoubleFromAttribute(this XmlNode node, String name)
    {
      return GetDoubleFromAttribute( node, name, true);
    }
    private static Double GetDoubleFromAttribute(this XmlNode node, String name, bool logException)
    {
      String strValue = GetStringFromAttribute( node, name, logException);

      Double tempValue;
      // Same culture dependence as the Single parse; the result is stored in success first, though
      // the effect matches the inline checks of the sibling methods.
      Boolean success = Double.TryParse(strValue, out tempValue);

      if (success == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType", strValue, name, node.OuterXml, typeof(Double).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static T GetEnumValueFromAttribute<T>(this XmlNode node, String name)
    {
      return GetEnumValueFromAttribute<T>( node, name, true);
    }
    private static T GetEnumValueFromAttribute<T>(this XmlNode node, String name, bool logException)
    {
      String strValue = GetStringFromAttribute( node, name, logException);

      // GetEnumString turns a case-insensitive match into the exact member name, e.g. "red"
      // becomes "Red" for a member Red, so the case-sensitive IsDefined check passes; a numeric
      // string such as "1" is checked as a name and is rejected.
      String enumName = GetEnumString( strValue, typeof(T));
      if (Enum.IsDefined(typeof(T), enumName) == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertAttributeValueToType", strValue, name, node.OuterXml, typeof(T).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return (T)Enum.Parse(typeof(T), enumName, true);
    }


    /// <summary>
    /// An empty but present attribute also returns "", so callers cannot tell it apart from the
    /// default when the default is "".
    /// </summary>
    public static String TryToGetStringFromAttribute(this XmlNode node, String name, String defaultValue = "")
    {
      try
      {
        return GetStringFromAttribute(node, name, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static String GetStringFromAttribute(this XmlNode node, String name)
    {
      return GetStringFromAttribute(node, name, true);
    }
    private static String GetStringFromAttribute(this XmlNode node, String name, bool logException)
    {
      // An XmlAttribute's InnerText is its value, so this returns the attribute value text.
      return GetAttribute(node, name, logException).InnerText;
    }


    public static XmlAttribute GetAttribute(this XmlNode node, String name)
    {
      return GetAttribute(node, name, true);
    }
    private static XmlAttribute GetAttribute(this XmlNode node, String name, bool logException)
    {
      // The name passed is "GetAttribute", so a null-node message names this method rather than
      // the public method the caller used.
      ValidateNodeParameter( node, System.Reflection.MethodBase.GetCurrentMethod().Name, logException);
      XmlAttribute xmlAttribute = node.Attributes[name];
      if (xmlAttribute == null)
      {
        // A plain Exception, not InvalidCastException, so a caller catching only
        // InvalidCastException will not catch a missing attribute.
        var exceptionToThrow = new Exception(UILocalization.GetString("CylaNor_SDK_ErrorMsg_XmlNodeDoesNotContainAttribute", node.OuterXml, name));
        // FullName includes the namespace, e.g. "CylaNor.SDK.Xml.XmlNode_Ext.GetAttribute()",
        // unlike the short type name used by the parse methods.
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
      {
        return xmlAttribute;
      }
    }


    public static Boolean TryToGetBooleanFromInnerText(this XmlNode node, Boolean defaultValue = false)
    {
      try
      {
        // Same silent pattern as the attribute variants: a null node or unparsable text both
        // return defaultValue.
        return GetBooleanFromInnerText(node, false);
      }
      catch
      {
        return (defaultValue);
      }
    }


    public static Boolean GetBooleanFromInnerText(this XmlNode node)
    {
      return GetBooleanFromInnerText( node, true);
    }
    private static Boolean GetBooleanFromInnerText(this XmlNode node, bool logException)
    {
      // An element with no text comes back as "", which TryParse rejects, so an empty element
      // throws here and only the TryToGet variant yields a default.
      String strValue = GetStringFromInnerText( node, logException);

      Boolean tempValue;
      Boolean success = Boolean.TryParse(strValue, out tempValue);
      if (success == false)
      {
        // The inner-text message key takes no attribute name: value, OuterXml and type name only.
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType", strValue, node.OuterXml, typeof(Boolean).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static Int32 TryToGetInt32FromInnerText(this XmlNode node, Int32 defaultValue)
    {
      try
      {
        return GetInt32FromInnerText(node, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static Int32 GetInt32FromInnerText(this XmlNode node)
    {
      return GetInt32FromInnerText( node, true);
    }
    private static Int32 GetInt32FromInnerText(this XmlNode node, bool logException)
    {
      String strValue = GetStringFromInnerText( node, logException);

      Int32 tempValue;
      // InnerText joins the text of all descendants, so for <a><b>1</b><c>2</c></a> the string is
      // "12" and the result is 12.
      Boolean success = Int32.TryParse(strValue, out tempValue);
      if (success == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType", strValue, node.OuterXml, typeof(Int32).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static Int64 TryToGetInt64FromInnerText(this XmlNode node, Int64 defaultValue)
    {
      try
      {
        return GetInt64FromInnerText(node, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static Int64 GetInt64FromInnerText(this XmlNode node)
    {
      return GetInt64FromInnerText( node, true);
    }
    private static Int64 GetInt64FromInnerText(this XmlNode node, bool logException)
    {
      String strValue = GetStringFromInnerText( node, logException);

      Int64 tempValue;
      Boolean success = Int64.TryParse(strValue, out tempValue);
      if (success == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType", strValue, node.OuterXml, typeof(Int64).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static Single TryToGetFloatFromInnerText(this XmlNode node, Single defaultValue)
    {
      try
      {
        return GetFloatFromInnerText(node, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static float GetFloatFromInnerText(this XmlNode node)
    {
      return GetFloatFromInnerText( node, true);
    }
    private static Single GetFloatFromInnerText(this XmlNode node, bool logException)
    {
      String strValue = GetStringFromInnerText( node, logException);

      Single tempValue;
      // Culture-dependent parse, as with the attribute variant; empty text fails and throws.
      Boolean success = Single.TryParse(strValue, out tempValue);
      if (success == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType", strValue, node.OuterXml, typeof(Single).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static Double TryToGetDoubleFromInnerText(this XmlNode node, Double defaultValue)
    {
      try
      {
        return GetDoubleFromInnerText(node, false);
      }
      catch
      {
        return defaultValue;
      }
    }


    public static Double GetDoubleFromInnerText(this XmlNode node)
    {
      return GetDoubleFromInnerText( node, true);
    }
    private static Double GetDoubleFromInnerText(this XmlNode node, bool logException)
    {
      String strValue = GetStringFromInnerText( node, logException);

      Double tempValue;
      Boolean success = Double.TryParse(strValue, out tempValue);
      if (success == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType", strValue, node.OuterXml, typeof(Double).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return tempValue;
    }


    public static T GetEnumValueFromInnerText<T>(this XmlNode node)
    {
      return GetEnumValueFromInnerText<T>( node, true);
    }
    private static T GetEnumValueFromInnerText<T>(this XmlNode node, bool logException)
    {
      String strValue = GetStringFromInnerText( node, logException);

      // Same canonical-name lookup as for attributes; text that matches no member name, ignoring
      // case, fails IsDefined and throws.
      String enumName = GetEnumString( strValue, typeof(T));
      if (Enum.IsDefined(typeof(T), enumName) == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType", strValue, node.OuterXml, typeof(T).ToString()));
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name);
        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
      else
        return (T)Enum.Parse(typeof(T), enumName, true);
    }


    /// <summary>
    /// Returns defaultValue for a null node; an existing node with no text returns "" instead of
    /// the default.
    /// </summary>
    public static String TryToGetStringFromInnerText(this XmlNode node, String defaultValue = "")
    {
      try
      {
        return GetStringFromInnerText(node, false);
      }
      catch
      {
        return (defaultValue);
      }
    }


    public static String GetStringFromInnerText(this XmlNode node)
    {
      return GetStringFromInnerText( node, true);
    }
    private static String GetStringFromInnerText(this XmlNode node, bool logException)
    {
      ValidateNodeParameter( node, System.Reflection.MethodBase.GetCurrentMethod().Name, logException);
      // Normalises an empty or null InnerText to "", so callers of this method never receive null.
      if (String.IsNullOrEmpty(node.InnerText) == false)
        return node.InnerText;
      else
        return "";
    }


    /// <summary>
    /// Reads the node's own Name, which includes any namespace prefix, so "ns:Red" does not match a
    /// member Red; unlike the other readers it neither sets Source nor logs on a conversion
    /// failure, though the null check still logs.
    /// </summary>
    public static T GetEnumValueFromName<T>(this XmlNode node)
    {
      ValidateNodeParameter( node, System.Reflection.MethodBase.GetCurrentMethod().Name, true);

      String tempNodeName = node.Name;
      String enumName = GetEnumString( tempNodeName, typeof(T));
      if (Enum.IsDefined(typeof(T), enumName) == false)
      {
        var exceptionToThrow = new InvalidCastException(UILocalization.GetString("CylaNor_SDK_ErrorMsg_FailToConvertXmlTextValueToType", tempNodeName, node.OuterXml, typeof(T).ToString()));
        throw exceptionToThrow;
      }
      else
        return (T)Enum.Parse(typeof(T), enumName, true);
    }


    public static XmlNodeList GetSubNodes(this XmlNode node, params string[] nodeNames)
    {
      ValidateNodeParameter( node, System.Reflection.MethodBase.GetCurrentMethod().Name, true);
      // The "./" prefix makes the path relative to this node, so selection starts from its
      // children and not from the document root.
      String xPath = String.Format( "./{0}", XmlHelper.GetXmlPath( nodeNames));
      return node.SelectNodes(xPath);
    }


    public static XmlNodeList GetSubNodesUsingAttributeFilter(this XmlNode node, string attributeName, string attributeValue, params string[] nodeNames)
    {
      ValidateNodeParameter( node, System.Reflection.MethodBase.GetCurrentMethod().Name, true);
      String xPath = String.Format( "./{0}", XmlHelper.GetXmlPath( nodeNames));
      // attributeName is inserted as given while the value is quoted by GetXPathLiteral; for name
      // "id" and value "a" the predicate becomes [@id='a'].
      xPath = String.Format( "{0}[@{1}={2}]", xPath, attributeName, GetXPathLiteral( attributeValue));
      return node.SelectNodes(xPath);
    }


    /// <summary>
    /// XPath 1.0 string literals have no escape character, so the delimiter is chosen from the
    /// content: "abc" gives 'abc', it's gives "it's", and a value holding both quote kinds is built
    /// with concat.
    /// </summary>
    internal static String GetXPathLiteral(String value)
    {
      // A null value formats as an empty string, giving the empty literal ''.
      if (value == null || value.Contains("'") == false)
        return String.Format( "'{0}'", value);
      if (value.Contains("\"") == false)
        return String.Format( "\"{0}\"", value);
      // Each single quote closes the current literal, inserts "'" and reopens one; a'b"c becomes
      // concat('a',"'",'b"c').
      return String.Format( "concat('{0}')", value.Replace( "'", "',\"'\",'"));
    }


    private static String GetEnumString(String input, Type enumType)
    {
      // Linear scan in GetValues order; the first member whose name matches ignoring case wins.
      foreach (object enumValue in Enum.GetValues( enumType))
      {
        if (enumValue.ToString().Equals( input, StringComparison.InvariantCultureIgnoreCase))
          return enumValue.ToString();
      }
      // Unmatched input is returned unchanged so the caller's IsDefined check rejects it and
      // builds the error message from the original text.
      return input;
    }


    private static void ValidateNodeParameter(this XmlNode node, String methodName, bool logException)
    {
      // Extension methods are static calls, so they can be invoked on a null reference and this
      // explicit check is what turns that into an ArgumentNullException.
      if (node == null)
      {
        String tempErrorMsg = UILocalization.GetString("CylaNor_SDK_ErrorMsg_ExtensionObjectOfExtensionIsNull", methodName);
        var exceptionToThrow = new ArgumentNullException( "node", tempErrorMsg);
        // Source uses the caller-supplied methodName, so it names the method that requested
        // validation rather than this helper.
        exceptionToThrow.Source = String.Format("{0}.{1}()", System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, methodName);

        if (logException) ApplicationLog.WriteException( exceptionToThrow);
        throw exceptionToThrow;
      }
    }

  }
}
