using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using CylaNor.SDK.Collections;

namespace CylaNor.SDK.EPDM.Windows.Forms
{
  /// <summary>
  /// A class that represents a mapping of a source value to a destination variable.
  /// </summary>
  public class FileCardPageVariableMapping
  {
    /// <summary>
    /// A value that indicates to write the conversion date or data time into a variable.
    /// </summary>
    public const Int32 ConversionDateTime = -6;
    /// <summary>
    /// A value that indicates to write an free text into a variable which is provided in Options.
    /// </summary>
    public const Int32 FreeText = -7;
    /// <summary>
    /// A value that indicates to write the source configuration into a variable.
    /// </summary>
    public const Int32 SourceConfiguration = -8;
    /// <summary>
    /// A value that indicates to write the source file name into a variable.
    /// </summary>
    public const Int32 SourceFileName = -1;
    /// <summary>
    /// A value that indicates to write the source file path into a variable.
    /// </summary>
    public const Int32 SourceFilePath = -2;
    /// <summary>
    /// A value that indicates to write the source file revision into a variable.
    /// </summary>
    public const Int32 SourceFileRevision = -4;
    /// <summary>
    /// A value that indicates to write the source file version into a variable.
    /// </summary>
    public const Int32 SourceFileVersion = -3;
    /// <summary>
    /// A value that indicates to write the source file workflow state into a variable.
    /// </summary>
    public const Int32 SourceFileWorkflowState = -5;
    /// <summary>
    /// A negative source id selects one of the built-in values above, and a positive id names a
    /// vault variable whose card value is copied.
    /// </summary>
    private Int32? m_destinationVariableId;
    private String m_options;
    private Int32? m_sourceVariableId;

    /// <summary>
    /// Creates an instance of <see cref="FileCardPageVariableMapping"/>.
    /// </summary>
    public FileCardPageVariableMapping() { }
    /// <summary>
    /// Creates an instance of <see cref="FileCardPageVariableMapping"/> by the specified <see cref="EdmLib.IEdmVariable5"/> objects.
    /// </summary>
    /// <param name="sourceVariable">A <see cref="EdmLib.IEdmVariable5"/> that represents the source variable.</param>
    /// <param name="destinationVariable">A <see cref="EdmLib.IEdmVariable5"/> that represents the destination variable.</param>
    public FileCardPageVariableMapping(EdmLib.IEdmVariable5 sourceVariable, EdmLib.IEdmVariable5 destinationVariable)
    {
      // Both arguments are dereferenced here, so neither may be null.
      m_sourceVariableId = sourceVariable.ID;
      m_destinationVariableId = destinationVariable.ID;
    }

    /// <summary>
    /// Gets or sets the destination variable id.
    /// </summary>
    public Int32? DestinationVariableId
    {
      get { return m_destinationVariableId; }
      set { m_destinationVariableId = value; }
    }
    /// <summary>
    /// Gets or sets the options for the extraction.
    /// </summary>
    /// <remarks>
    /// The options have different semantics depending of the source variable id.<br/>
    /// <list type="table">
    /// <item><term><see cref="FileCardPageVariableMapping.ConversionDateTime"/></term><description><see cref="DateTime.ToString()"/> format</description></item>
    /// <item><term><see cref="FileCardPageVariableMapping.FreeText"/></term><description>Free Text</description></item>
    /// <item><term>Positive values</term><description>Configuration name</description></item>
    /// <item><term>All other values</term><description>Not used</description></item>
    /// </list>
    /// </remarks>
    [SDK.Windows.Forms.DataGridViewColumnGenerator(typeof(DataGridViewTextBoxColumn), HeaderText = "Options", DisplayIndex = 1)]
    public String Options
    {
      get { return m_options; }
      set { m_options = value; }
    }
    /// <summary>
    /// Gets or sets the source variable id.
    /// </summary>
    /// <remarks>
    /// The source variable represents the variable from which the value should be extracted.
    /// </remarks>
    public Int32? SourceVariableId
    {
      get { return m_sourceVariableId; }
      set { m_sourceVariableId = value; }
    }

    /// <summary>
    /// Gets the destination variable and its result value.
    /// </summary>
    /// <param name="file">The <see cref="EdmLib.IEdmFile8"/> object.</param>
    /// <param name="folder">The folder in which the file is located.</param>
    /// <returns>Returns a <see cref="KeyValuePair"/> which contains the destination variable name and its result value.</returns>
    /// <exception cref="UnauthorizedAccessException">The <paramref name="file"/> parameter could not be accessed in the vault.</exception>
    public KeyValuePair<String, String> GetResult(EdmLib.IEdmFile8 file, EdmLib.IEdmFolder6 folder)
    {
      // Only the folder's ID is used, so this gives the same result as passing folder.ID directly.
      return GetResult(file, folder.ID);
    }

    /// <summary>
    /// Gets the destination variable and its result value.
    /// </summary>
    /// <param name="file">The <see cref="EdmLib.IEdmFile8"/> object.</param>
    /// <param name="folderId">The <see cref="EdmLib.IEdmFolder.ID"/> of the folder in which the file is located.</param>
    /// <returns>Returns a <see cref="KeyValuePair"/> which contains the destination variable name and its result value.</returns>
    /// <exception cref="UnauthorizedAccessException">The <paramref name="file"/> parameter could not be accessed in the vault.</exception>
    public KeyValuePair<String, String> GetResult(EdmLib.IEdmFile8 file, Int32 folderId)
    {
      // An empty configuration name is passed to the card read used when the source is a vault
      // variable.
      return GetResult(file, folderId, "");
    }
    /// <summary>
    /// Gets the destination variable and its result value.
    /// </summary>
    /// <param name="file">The <see cref="EdmLib.IEdmFile8"/> object.</param>
    /// <param name="folderId">The <see cref="EdmLib.IEdmFolder.ID"/> of the folder in which the file is located.</param>
    /// <param name="configurationName">The configuration from which the value is read.</param>
    /// <returns>Returns a <see cref="KeyValuePair"/> which contains the destination variable name and its result value.</returns>
    /// <exception cref="UnauthorizedAccessException">The <paramref name="file"/> parameter could not be accessed in the vault.</exception>
    public KeyValuePair<String, String> GetResult(EdmLib.IEdmFile8 file, Int32 folderId, String configurationName)
    {
      // Every branch of the switch below overwrites this, so the empty pair is only a starting
      // value.
      KeyValuePair<String, String> returnValue = new KeyValuePair<String, String>("", "");
      Object[] varValues;
      String[] varNames;
      EdmLib.EdmGetVarData vaultProperty = new EdmLib.EdmGetVarData();

      EdmLib.IEdmEnumeratorVariable9 variableScanner;
      EdmLib.IEdmVariable5 destinationVariable;
      EdmLib.IEdmVariable5 sourceVariable;

      variableScanner = file.GetEnumeratorVariable() as EdmLib.IEdmEnumeratorVariable9;
      // This fills vaultProperty with the revision, version and state of the local version in this
      // folder. It must run before the switch because three of its cases read those fields.
      variableScanner.GetVersionVars(file.GetLocalVersionNo(folderId), folderId, out varValues, out varNames, ref vaultProperty);

      // Value throws InvalidOperationException when no destination id is set. The page's row
      // validation rejects rows that lack either id.
      destinationVariable = (EdmLib.IEdmVariable5)file.Vault.GetObject(EdmLib.EdmObjectType.EdmObject_Variable, m_destinationVariableId.Value);
      // The nullable id is compared with the int constants. A null id matches no case, falls to
      // default, and throws there on Value.
      switch(m_sourceVariableId)
      {
        case ConversionDateTime:
          // Options is the DateTime format string, and a null or empty format gives the general
          // "G" form. The time is the clock when this runs, not a time stored on the file.
          returnValue = new KeyValuePair<String, String>(destinationVariable.Name, DateTime.Now.ToString(m_options));
          break;
        case FreeText:
          // Options is returned unchanged, so a null Options yields a null value.
          returnValue = new KeyValuePair<String, String>(destinationVariable.Name, m_options);
          break;
        case SourceConfiguration:
          returnValue = new KeyValuePair<String, String>(destinationVariable.Name, configurationName);
          break;
        case SourceFileName:
          // Only the extension is dropped, so "Part1.sldprt" becomes "Part1".
          returnValue = new KeyValuePair<String, String>(destinationVariable.Name, Path.GetFileNameWithoutExtension(file.Name));
          break;
        case SourceFilePath:
          // This takes the directory of the file's local copy in this folder and passes it through
          // GetDirectoryPathWithBackslash. For example, C:\Vault\Parts\A.sldprt gives
          // C:\Vault\Parts before that call.
          returnValue = new KeyValuePair<String, String>(destinationVariable.Name, SDK.IO.PathUtilities.GetDirectoryPathWithBackslash(System.IO.Path.GetDirectoryName(file.GetLocalPath(folderId))));
          break;
        case SourceFileRevision:
          returnValue = new KeyValuePair<String, String>(destinationVariable.Name, vaultProperty.mbsRevision);
          break;
        case SourceFileVersion:
          // The numeric version is written as text, so version 3 becomes "3".
          returnValue = new KeyValuePair<String, String>(destinationVariable.Name, vaultProperty.mlVersion.ToString());
          break;
        case SourceFileWorkflowState:
          returnValue = new KeyValuePair<String, String>(destinationVariable.Name, vaultProperty.mbsState);
          break;
        default:
          // Every id not handled above is looked up as a vault variable, including positive ids.
          sourceVariable = (EdmLib.IEdmVariable5)file.Vault.GetObject(EdmLib.EdmObjectType.EdmObject_Variable, m_sourceVariableId.Value);
          Object value;
          // The value is read from the card for the given configuration name, which the shorter
          // overloads pass as "".
          variableScanner.GetVar(sourceVariable.Name, configurationName, out value);
          // A missing value becomes an empty string rather than null.
          returnValue = new KeyValuePair<String, String>(destinationVariable.Name, (value ?? String.Empty).ToString());
          break;
      }
      // This releases the enumerator without saving. It runs only after all reads, and is not
      // reached if an earlier step throws.
      variableScanner.CloseFile(false);
      variableScanner = null;
      return returnValue;
    }
  }
}
