using EdmLib;
using Json = Newtonsoft.Json;
using CylaNor.SDK.EPDM.Extensions;
using CylaNor.SDK.IO;
using CylaNor.SDK.Resources;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text.RegularExpressions;

namespace CylaNor.SDK.EPDM.Windows.Forms
{
	/// <summary>
	/// The class is used to store all settings related to the <b>OutputFileDetailsPage</b>.
	/// </summary>
	/// <remarks>
	/// <para lang="de">
	/// Diese Klasse wird genutzt um alle Einstellungen der Seite <b>OutputFileDetailsPage</b> zu speichern.
	/// </para>
	/// </remarks>
	/// <seealso cref="OutputFileDetailsPage"/>
	public class OutputFileDetailsPageSettings
	{
		#region Input / Output definitions
		/// <summary>
		/// Keys under which the settings are read from and written to the task; changing a key
		/// orphans values already stored under the old one.
		/// </summary>
		private const string mc_AllowUserToChangeOutputPath = "OutputFileDetails.AllowUserToChangeOutputPath";
		private const string mc_CreateNewVersion = "OutputFileDetails.CreateNewVersion";
		private const string mc_CreateReference = "OutputFileDetails.CreateReference";
		private const string mc_ErrorLogFolder = "OutputFileDetails.ErrorLogFolder";
		private const string mc_PrimaryOutputPath = "OutputFileDetails.PrimaryOutputPath";
		private const string mc_SecondaryOutputPath = "OutputFileDetails.SecondaryOutputPath";
		#endregion
		#region Private variables
		private bool m_allowUserToChangeOutputPath;
		private bool m_createNewVersion;
		private bool m_createReference;
		private string m_errorLogFolder;
		private string m_primaryOutputPath;
		private string m_secondaryOutputPath;
		private string m_exampleSourceFileName;
		private string m_exampleSourceFileExtension;
		private string m_exampleConfigurationName;
		private string m_exampleSourceFolderPath;
		private string m_exampleSourceFileRevision;
		private string m_exampleSourceFileVersion;
		private string m_exampleSourceFileWorkflowState;
		private string m_vaultRootFolderPath;
		private DateTime m_todaysDate;
		private string m_outputFileExtension;
		#endregion
		#region Constructors
		/// <param name="vaultRootFolderPath">Gets the fully qualified vault root folder path.</param>
		/// <param name="outputFileExtension">Gets the output file extension.</param>
		/// <param name="exampleSourceFileName">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFileExtension">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleConfigurationName">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFolderPath">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFileRevision">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFileVersion">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFileWorkflowState">To create the example output path some informations didn't exist so far.</param>
		private OutputFileDetailsPageSettings(string vaultRootFolderPath, string outputFileExtension,
			string exampleSourceFileName = "", string exampleSourceFileExtension = "", string exampleConfigurationName = "", string exampleSourceFolderPath = "", string exampleSourceFileRevision = "", string exampleSourceFileVersion = "", string exampleSourceFileWorkflowState = "")
		{
			// Add resource managers
			UILocalization.Add(new ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_en", typeof(OutputFileDetailsPageSettings).Assembly), "en");
			UILocalization.Add(new ResourceManager("CylaNor.SDK.EPDM.Resources.Languages.Resources_de", typeof(OutputFileDetailsPageSettings).Assembly), "de");
			// Set parameter
			m_vaultRootFolderPath = PathUtilities.GetDirectoryPathWithBackslash(vaultRootFolderPath);
			// Taken once per instance, so every <Today> placeholder in one path gets the same date
			// even if building the path crosses midnight.
			m_todaysDate = DateTime.Now;
			m_outputFileExtension = outputFileExtension;
			// Init example values to create an example output path
			InitExampleValues(exampleSourceFileName, exampleSourceFileExtension, exampleConfigurationName, exampleSourceFolderPath, exampleSourceFileRevision, exampleSourceFileVersion, exampleSourceFileWorkflowState);
		}
		
		/// <param name="vaultRootFolderPath">Gets the fully qualified vault root folder path.</param>
		/// <param name="outputFileExtension">Gets the output file extension.</param>
		public OutputFileDetailsPageSettings(IEdmTaskInstance taskInstance, string vaultRootFolderPath, string outputFileExtension) : this(vaultRootFolderPath, outputFileExtension, "", "", "", "", "", "", "")
		{
			// Defaults apply when the task has no stored value: user edits off, new version and
			// reference on, log folder "\Protokolle\", primary path from folder, name, extension
			// and configuration.
			m_allowUserToChangeOutputPath = taskInstance.GetUniqueBooleanValue(mc_AllowUserToChangeOutputPath, false);
			m_createNewVersion = taskInstance.GetUniqueBooleanValue(mc_CreateNewVersion, true);
			m_createReference = taskInstance.GetUniqueBooleanValue(mc_CreateReference, true);
			m_errorLogFolder = taskInstance.GetUniqueStringValue(mc_ErrorLogFolder, "\\Protokolle\\");
			m_primaryOutputPath = taskInstance.GetUniqueStringValue(mc_PrimaryOutputPath, "<Path>\\<Filename>_<Extension>_<Configuration>");
			m_secondaryOutputPath = taskInstance.GetUniqueStringValue(mc_SecondaryOutputPath, "");
		}
		
		/// <param name="vaultRootFolderPath">Gets the fully qualified vault root folder path.</param>
		/// <param name="outputFileExtension">Gets the output file extension.</param>
		/// <param name="exampleSourceFileName">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFileExtension">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleConfigurationName">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFolderPath">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFileRevision">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFileVersion">To create the example output path some informations didn't exist so far.</param>
		/// <param name="exampleSourceFileWorkflowState">To create the example output path some informations didn't exist so far.</param>
		public OutputFileDetailsPageSettings(IEdmTaskProperties taskProperties, string vaultRootFolderPath, string outputFileExtension,
			string exampleSourceFileName = "", string exampleSourceFileExtension = "", string exampleConfigurationName = "", string exampleSourceFolderPath = "", string exampleSourceFileRevision = "", string exampleSourceFileVersion = "", string exampleSourceFileWorkflowState = "")
			: this(vaultRootFolderPath, outputFileExtension, exampleSourceFileName, exampleSourceFileExtension, exampleConfigurationName, exampleSourceFolderPath, exampleSourceFileRevision, exampleSourceFileVersion, exampleSourceFileWorkflowState)
		{
			m_allowUserToChangeOutputPath = taskProperties.GetUniqueBooleanValue(mc_AllowUserToChangeOutputPath, false);
			m_createNewVersion = taskProperties.GetUniqueBooleanValue(mc_CreateNewVersion, true);
			m_createReference = taskProperties.GetUniqueBooleanValue(mc_CreateReference, true);
			m_errorLogFolder = taskProperties.GetUniqueStringValue(mc_ErrorLogFolder, "\\Protokolle\\");
			m_primaryOutputPath = taskProperties.GetUniqueStringValue(mc_PrimaryOutputPath, "<Path>\\<Filename>_<Extension>_<Configuration>");
			m_secondaryOutputPath = taskProperties.GetUniqueStringValue(mc_SecondaryOutputPath, "");
		}
		#endregion
		#region Private functions to create an example
		/// <summary>
		/// Empty arguments fall back to sample values (Part, sldprt, revision A, version 3,
		/// Approved, vault root) so an example path can always be shown; the configuration name
		/// stays empty when not given.
		/// </summary>
		private void InitExampleValues(string sourceFileName = "", string sourceFileExtension = "", string configurationName = "", string sourceFolderPath = "", string sourceFileRevision = "", string sourceFileVersion = "", string sourceFileWorkflowState = "")
		{
			m_exampleSourceFileName = (sourceFileName.Equals("") ? "Part" : sourceFileName);
			m_exampleSourceFileExtension = (sourceFileExtension.Equals("") ? "sldprt" : sourceFileExtension);
			// A leading dot is dropped so "<Filename>_<Extension>" yields "Part_sldprt" rather
			// than "Part_.sldprt".
			m_exampleSourceFileExtension = (m_exampleSourceFileExtension.StartsWith(".") ? m_exampleSourceFileExtension.Substring(1) : m_exampleSourceFileExtension);
			m_exampleConfigurationName = configurationName;
			m_exampleSourceFolderPath = (sourceFolderPath.Equals("") ? m_vaultRootFolderPath : sourceFolderPath);
			m_exampleSourceFolderPath = PathUtilities.GetDirectoryPathWithBackslash(m_exampleSourceFolderPath);
			m_exampleSourceFileRevision = (sourceFileRevision.Equals("") ? "A" : sourceFileRevision);
			m_exampleSourceFileVersion = (sourceFileVersion.Equals("") ? "3" : sourceFileVersion);
			m_exampleSourceFileWorkflowState = (sourceFileWorkflowState.Equals("") ? "Approved" : sourceFileWorkflowState);
		}
		#endregion
		#region Public functions
		public string GetPrimaryOutputPath(IEdmFile8 file, int folderId, string configurationName)
		{
			return GetOutputPath(m_primaryOutputPath, file, folderId, configurationName);
		}
		
		public string GetPrimaryOutputPathExample()
		{
			return GetOutputPathExample(m_primaryOutputPath);
		}
		
		public string GetSecondaryOutputPath(IEdmFile8 file, int folderId, string configurationName)
		{
			return GetOutputPath(m_secondaryOutputPath, file, folderId, configurationName);
		}
		
		// ReSharper disable once ReturnTypeCanBeEnumerable.Global
		public string GetOutputPath(string outputPathSettings, IEdmFile8 file, int folderId, string configurationName)
		{
			// An empty setting means no output path, so an empty secondary path turns off
			// secondary output instead of producing a bare extension.
			if (outputPathSettings.Equals(""))
			{
				return "";
			}

			object[] objVariables;
			string[] aConfigs;
			EdmGetVarData objGetData;

			objGetData = new EdmGetVarData();
			IEdmEnumeratorVariable9 enumVariable = file.GetEnumeratorVariable("") as IEdmEnumeratorVariable9;
			object folderIdObject = folderId;
			// Revision, version, state and the file variables are read for the local version in
			// this folder, not the latest version in the vault.
			enumVariable.GetVersionVars(file.GetLocalVersionNo(ref folderIdObject), folderId, out objVariables, out aConfigs, ref objGetData);
			string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(file.Name);
			// There are certain cases where you have more than one dot. If you don't remove all the dots, 
			// GetExtension only gets the part after the last dot and ignores the other ones.
			string extension = Path.GetExtension(file.Name);
			// Path.GetExtension returns ".sldprt" for "a.b.sldprt"; the loop strips every leading
			// dot so the placeholder holds no dot.
			while (extension.StartsWith(".") && extension.Length > 0)
			{
				extension = extension.Substring(1);
			}
			string sourceFolderPath = PathUtilities.GetDirectoryPathWithBackslash(Path.GetDirectoryName(file.GetLocalPath(folderId)));
			string sourceFileRevision = objGetData.mbsRevision;
			string sourceFileVersion = objGetData.mlVersion.ToString();
			string sourceFileWorkflowState = objGetData.mbsState;
			
			string newOutputPath = GetBaseOutputPath(outputPathSettings, fileNameWithoutExtension, extension, configurationName, sourceFolderPath, sourceFileRevision, sourceFileVersion, sourceFileWorkflowState);
			// Named placeholders are replaced first, so a file variable whose value contains
			// "<Var:...>" text is not expanded again.
			foreach (KeyValuePair<string, string> placeHolder in GetVariablePlaceHolder(newOutputPath))
			{
				// Variable values are trimmed and cleaned as file name parts, so a value
				// containing "\" cannot add a folder level.
				string variableValue = PathUtilities.GetValidFileName(GetVariableValue(ref objVariables, placeHolder.Value, configurationName).Trim(), false, false, true, false);
				// The key and the value are escaped, so regex characters in a variable name and "$"
				// in a value are taken as they stand.
				newOutputPath = Regex.Replace(newOutputPath, Regex.Escape(placeHolder.Key), variableValue.Replace("$", "$$"), RegexOptions.IgnoreCase);
			}

			// Closes the variable enumerator opened above; an exception before this point skips
			// the call.
			enumVariable.CloseFile(false);

			newOutputPath = AddOutputFileExtension(newOutputPath);

			return newOutputPath;
		}
		
		public string GetSecondaryOutputPathExample()
		{
			return GetOutputPathExample(m_secondaryOutputPath);
		}
		
		/// <summary>
		/// Checks the example paths, not the raw settings, so placeholders are resolved first;
		/// nothing is written to the task unless every check passes, and all error messages are
		/// collected, one per line.
		/// </summary>
		public bool StoreData(out string errorMessage, IEdmTaskProperties taskProperties)
		{
			errorMessage = "";
			string primaryOuputPathExample = GetPrimaryOutputPathExample();
			string secondaryOutputPathExample = GetSecondaryOutputPathExample();
			// Check primary output path
			if (primaryOuputPathExample.Equals(""))
			{
				errorMessage += UILocalization.GetString("TaskSetupPage.OutputFileDetails.Error.MissingPrimaryOutputPath") + "\n";
			}
			if (!primaryOuputPathExample.Equals("") && !IsValidOutputPath(primaryOuputPathExample))
			{
				errorMessage += UILocalization.GetString("TaskSetupPage.OutputFileDetails.Error.InvalidPrimaryOutputPath") + "\n";
			}
			// The secondary path is optional and is checked only when it is set.
			if (!secondaryOutputPathExample.Equals("") && !IsValidOutputPath(secondaryOutputPathExample))
			{
				errorMessage += UILocalization.GetString("TaskSetupPage.OutputFileDetails.Error.InvalidSecondaryOutputPath") + "\n";
			}
			// Check error message
			if (!errorMessage.Equals(""))
			{
				return false;
			}
			
			taskProperties.SetUniqueValue(mc_AllowUserToChangeOutputPath, m_allowUserToChangeOutputPath);
			taskProperties.SetUniqueValue(mc_CreateNewVersion, m_createNewVersion);
			taskProperties.SetUniqueValue(mc_CreateReference, m_createReference);
			taskProperties.SetUniqueStringValue(mc_ErrorLogFolder, m_errorLogFolder);
			taskProperties.SetUniqueStringValue(mc_PrimaryOutputPath, m_primaryOutputPath);
			taskProperties.SetUniqueStringValue(mc_SecondaryOutputPath, m_secondaryOutputPath);
			return true;
		}
		#endregion

		#region Public members
		/// <summary>
		/// Gets/sets if the output path is editable by the user.
		/// </summary>
		/// <remarks>
		/// <para lang="de">
		/// Legt fest, ob der Benutzer den Ausgabepfad bearbeiten darf.
		/// </para>
		/// </remarks>
		public bool AllowUserToChangeOutputPath
		{
			get => m_allowUserToChangeOutputPath;
			set => m_allowUserToChangeOutputPath = value;
		}

		/// <summary>
		/// Gets/sets, if a new version is created when the file already exists.
		/// </summary>
		/// <remarks>
		/// <para lang="de">
		/// Legt fest, ob bei schon vorhandenen Dateien eine neue Version angelegt wird.
		/// </para>
		/// </remarks>
		public bool CreateNewVersion
		{
			get => m_createNewVersion;
			set => m_createNewVersion = value;
		}

		/// <summary>
		/// Gets/sets to create a "Create Reference" task at the position.
		/// </summary>
		/// <remarks>
		/// <para lang="de">
		/// Legt fest, ob an der Position eine Task "Referenz anlegen" angelegt wird.
		/// </para>
		/// </remarks>
		public bool CreateReference
		{
			get => m_createReference;
			set => m_createReference = value;
		}

		/// <summary>
		/// Gets/sets the fully qualified path for the error log file.
		/// </summary>
		/// <remarks>
		/// <para lang="de">
		/// Legt den kompletten Ordnerpfad für die Fehlerprotokoll-Datei fest.
		/// </para>
		/// </remarks>
		public string ErrorLogFolder
		{
			get => m_errorLogFolder;
			set => m_errorLogFolder = value;
		}

		public string OutputFileExtension
		{
			get => m_outputFileExtension;
			set => m_outputFileExtension = value;
		}

		/// <summary>
		/// Gets/sets the primary output path with placeholder ($...$ or &lt;...&gt;).
		/// </summary>
		/// <remarks>
		/// <para lang="de">
		/// Legt den primären Ausgabepfad mit Platzhalter fest ($...$ oder &lt;...&gt;).
		/// </para>
		/// </remarks>
		public string PrimaryOutputPath
		{
			get => m_primaryOutputPath;
			set => m_primaryOutputPath = value;
		}

		/// <summary>
		/// Gets/sets the secondary output path with placeholder ($...$ or &lt;...&gt;).
		/// </summary>
		/// <remarks>
		/// <para lang="de">
		/// Legt den sekundären Ausgabepfad mit Platzhalter fest ($...$ oder &lt;...&gt;).
		/// </para>
		/// </remarks>
		public string SecondaryOutputPath
		{
			get => m_secondaryOutputPath;
			set => m_secondaryOutputPath = value;
		}
		#endregion
		#region Private functions
		/// <summary>
		/// Gets a output path example by replacing the variable parameters.
		/// </summary>
		/// <param name="outputPathSettings">The original save path including placeholders.</param>
		/// <returns>Returns the full qualified example save path.</returns>
		/// <remarks>
		/// <para lang="de">
		/// Holt einen Beispiel-Zielpfad durch ersetzen der variablen Pfadbestandteile.
		/// </para>
		/// </remarks>
		private string GetOutputPathExample(string outputPathSettings)
		{
			if (outputPathSettings.Equals(""))
			{
				return "";
			}

			string newOutputPath = GetBaseOutputPath(outputPathSettings, m_exampleSourceFileName, m_exampleSourceFileExtension, m_exampleConfigurationName, m_exampleSourceFolderPath, m_exampleSourceFileRevision, m_exampleSourceFileVersion, m_exampleSourceFileWorkflowState);
			foreach (KeyValuePair<string, string> placeHolder in GetVariablePlaceHolder(newOutputPath))
			{
				// File variables cannot be read while the task is set up, so the example shows the
				// variable name in square brackets, e.g. "<Var:Number>" becomes "[Number]".
				newOutputPath = Regex.Replace(newOutputPath, Regex.Escape(placeHolder.Key), "[" + PathUtilities.GetValidFileName(placeHolder.Value, false, false, true, false) + "]", RegexOptions.IgnoreCase);
			}

			newOutputPath = AddOutputFileExtension(newOutputPath);

			return newOutputPath;
		}

		private string GetBaseOutputPath(string outputPathSettings, string sourceFileName, string sourceFileExtension, string configurationName, string sourceFolderPath, string sourceFileRevision, string sourceFileVersion, string sourceFileWorkflowState)
		{
			string newOutputPath = outputPathSettings;
			// Placeholders match in any letter case. Revision, version and state are cleaned as
			// file name parts, while folder and vault paths keep their backslashes.
			newOutputPath = Regex.Replace(newOutputPath, OutputFileDetailsPagePlaceHolder.SourceFileName, sourceFileName, RegexOptions.IgnoreCase);
			newOutputPath = Regex.Replace(newOutputPath, OutputFileDetailsPagePlaceHolder.SourceFileExtension, sourceFileExtension, RegexOptions.IgnoreCase);
			newOutputPath = Regex.Replace(newOutputPath, OutputFileDetailsPagePlaceHolder.ConfigurationName, configurationName, RegexOptions.IgnoreCase);
			newOutputPath = Regex.Replace(newOutputPath, OutputFileDetailsPagePlaceHolder.SourceFolderPath, sourceFolderPath, RegexOptions.IgnoreCase);
			newOutputPath = Regex.Replace(newOutputPath, OutputFileDetailsPagePlaceHolder.SourceFileRevision, PathUtilities.GetValidFileName(sourceFileRevision, false, false, true, false), RegexOptions.IgnoreCase);
			newOutputPath = Regex.Replace(newOutputPath, OutputFileDetailsPagePlaceHolder.SourceFileVersion, PathUtilities.GetValidFileName(sourceFileVersion, false, false, true, false), RegexOptions.IgnoreCase);
			newOutputPath = Regex.Replace(newOutputPath, OutputFileDetailsPagePlaceHolder.SourceWorkflowState, PathUtilities.GetValidFileName(sourceFileWorkflowState, false, false, true, false), RegexOptions.IgnoreCase);
			newOutputPath = Regex.Replace(newOutputPath, OutputFileDetailsPagePlaceHolder.VaultRootFolderPath, m_vaultRootFolderPath, RegexOptions.IgnoreCase);
			string today;
			string todayFormat;
			string todayValue;
			// Each pass replaces one distinct Today form everywhere, e.g. "<Today:yyyy-MM-dd>"
			// becomes "2024-01-31" with that date; "<Today>" or an empty format uses the short
			// date "d", and an invalid format falls back to it.
			while (Regex.IsMatch(newOutputPath, "<Today[^>]*>", RegexOptions.IgnoreCase))
			{
				today = Regex.Match(newOutputPath, "<Today[^>]*>", RegexOptions.IgnoreCase).Value;
				todayFormat = "d";
				todayValue = "";
				if (!Regex.IsMatch(today, OutputFileDetailsPagePlaceHolder.TodaysDate, RegexOptions.IgnoreCase))
				{
					todayFormat = Regex.Replace(today, "<Today:", "", RegexOptions.IgnoreCase).Replace(">", "");
				}
				todayFormat = (todayFormat.Equals("") ? "d" : todayFormat);
				try
				{
					todayValue = m_todaysDate.ToString(todayFormat);
				}
				catch
				{
					todayValue = m_todaysDate.ToString("d");
				}
				// Short dates can contain "/", which would otherwise make an extra folder level or
				// fail the path check.
				todayValue = PathUtilities.GetValidFileName(todayValue, false, false, true, false);
				newOutputPath = Regex.Replace(newOutputPath, Regex.Escape(today), todayValue.Replace("$", "$$"), RegexOptions.IgnoreCase);
			}
			// Joining "<Path>\<Filename>" leaves a double backslash because <Path> already ends in
			// one; this collapses every run, and a UNC path gets its leading "\\" back.
			bool isUncPath = newOutputPath.StartsWith(@"\\");
			while (newOutputPath.Contains(@"\\"))
			{
				newOutputPath = newOutputPath.Replace(@"\\", @"\");
			}
			return (isUncPath ? @"\" : "") + newOutputPath;
		}

		// ReSharper disable once ReturnTypeCanBeEnumerable.Local
		private Dictionary<string, string> GetVariablePlaceHolder(string outputPathSettings)
		{
			Dictionary<string, string> dicVariablePlaceHolder = new Dictionary<string, string>();
			string placeHolder;
			// The dictionary key is the lower-cased placeholder, so "<Var:X>" and "<VAR:X>" are
			// resolved once; the value is the variable name, empty for a bare "<Var>".
			Match matchVariablePlaceHolder = Regex.Match(outputPathSettings, "<Var[^>]*>", RegexOptions.IgnoreCase);
			while (matchVariablePlaceHolder.Success)
			{
				placeHolder = "";
				if (dicVariablePlaceHolder.ContainsKey(matchVariablePlaceHolder.Value.ToLower()))
				{
					matchVariablePlaceHolder = matchVariablePlaceHolder.NextMatch();
					continue;
				}

				if (!Regex.IsMatch(matchVariablePlaceHolder.Value, "<Var>", RegexOptions.IgnoreCase))
				{
					placeHolder = Regex.Replace(matchVariablePlaceHolder.Value, "<Var:", "", RegexOptions.IgnoreCase).Replace(">", "");
				}
				dicVariablePlaceHolder.Add(matchVariablePlaceHolder.Value.ToLower(), placeHolder.Trim());
				matchVariablePlaceHolder = matchVariablePlaceHolder.NextMatch();
			}
			return dicVariablePlaceHolder;
		}

		/// <summary>
		/// Variable names are compared ignoring case; a missing variable or a null value for the
		/// configuration gives an empty string.
		/// </summary>
		private string GetVariableValue(ref object[] objVariables, string variableName, string configurationName)
		{
			IEdmVariableValue6 variableValue = null;
			for (int i = 0; i < objVariables.Length; i++)
			{
				variableValue = objVariables[i] as IEdmVariableValue6;
				if (!variableValue.VariableName.Equals(variableName, StringComparison.InvariantCultureIgnoreCase))
				{
					continue;
				}

				if (variableValue.GetValue(configurationName) != null)
				{
					return variableValue.GetValue(configurationName).ToString();
				}
				return "";
			}
			return "";
		}

		/// <summary>
		/// Removes trailing dots from the output path and appends the output file extension.
		/// </summary>
		/// <remarks>
		/// <para lang="de">
		/// Entfernt Punkte am Ende des Ausgabepfads und hängt die Dateierweiterung an.
		/// </para>
		/// </remarks>
		/// <param name="outputPath">The output path the output file extension should be added to.</param>
		// ReSharper disable once ReturnTypeCanBeEnumerable.Local
		private string AddOutputFileExtension(string outputPath)
		{
			string newOutputPath = outputPath.Trim();
			// Dots and spaces at the end are removed so an empty last placeholder does not leave
			// "name..pdf".
			while (newOutputPath.EndsWith("."))
			{
				newOutputPath = newOutputPath.Substring(0, newOutputPath.Length - 1).Trim();
			}

			// The extension is accepted with or without a leading dot, e.g. "pdf" and ".pdf" both
			// give "name.pdf".
			if (m_outputFileExtension.StartsWith("."))
			{
				newOutputPath += m_outputFileExtension;
			}
			else
			{
				newOutputPath = newOutputPath + "." + m_outputFileExtension;
			}
			return newOutputPath;
		}

		private bool IsValidOutputPath(string outputPath)
		{
			// The first two characters are skipped in the ":" test so a drive letter such as "C:"
			// passes; any "<" or ">" left means a placeholder was not resolved.
			if (outputPath.Contains("/") || outputPath.Substring(2).Contains(":") || outputPath.Contains("*") || outputPath.Contains("?") || outputPath.Contains("\"") || outputPath.Contains("<") || outputPath.Contains(">") || outputPath.Contains("|"))
			{
				return false;
			}
			return true;
		}
		#endregion
	}

}
