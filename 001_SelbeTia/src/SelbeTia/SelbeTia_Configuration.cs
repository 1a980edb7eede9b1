/*
 * Holds settings in public fields: user and group name lists, a string-keyed variable mapping and
 * two hide flags; the constructor creates all three collections so they start empty rather than
 * null.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace SelbeTia
{
	public class SelbeTia_Configuration
	{
		public List<string> allowedUsers;

		public List<string> allowedGroups;

		public Dictionary<string, FormVariableMapping.MappingVariable> variableMapping;

		public bool bHideBomExportMenu;

		public bool bHideDialogs;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SelbeTia_Configuration()
		{
			this.allowedUsers = new List<string>();
			this.allowedGroups = new List<string>();
			this.variableMapping = new Dictionary<string, FormVariableMapping.MappingVariable>();
		}
	}
}
