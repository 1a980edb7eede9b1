/*
 * Loads assemblies stored as manifest resources of the executing assembly and caches them in a
 * static dictionary keyed by full name, so Get can return them later. Load first tries to load the
 * resource bytes straight from memory. If that throws, it writes the bytes to a file in the temp
 * directory and loads from that path. An existing file there is reused when its SHA-1 matches the
 * resource. Get returns null until something has been loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

public class EmbeddedAssembly
{
	/// <summary>
	/// Created lazily by the first Load; Get treats null the same as empty.
	/// </summary>
	private static Dictionary<string, Assembly> loadedAssemblies;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Load(string embeddedResource, string fileName)
	{
		if (loadedAssemblies == null)
		{
			loadedAssemblies = new Dictionary<string, Assembly>();
		}
		byte[] assemblyBytes = null;
		Assembly assembly = null;
		using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(embeddedResource))
		{
			if (stream == null)
			{
				throw new Exception(embeddedResource + Helpers.StringLookup.Get(62));
			}
			// The buffer is sized to the whole resource so it can be loaded or written out in one
			// piece.
			assemblyBytes = new byte[stream.Length];
			stream.Read(assemblyBytes, 0, (int)stream.Length);
			try
			{
				assembly = Assembly.Load(assemblyBytes);
				// If this full name is already present, Add throws, and the catch sends control on
				// to the temp-file path.
				loadedAssemblies.Add(assembly.FullName, assembly);
				return;
			}
			catch
			{
				// fall back to loading from a temporary file
			}
		}
		bool tempFileIsCurrent = false;
		string tempFilePath = "";
		using (SHA1CryptoServiceProvider sha1 = new SHA1CryptoServiceProvider())
		{
			// SHA-1 as hex text with the separator removed, so it can be compared as a plain
			// string with the temp file's hash.
			string embeddedHash = BitConverter.ToString(sha1.ComputeHash(assemblyBytes)).Replace(Helpers.StringLookup.Get(138), string.Empty);
			tempFilePath = Path.GetTempPath() + fileName;
			if (File.Exists(tempFilePath))
			{
				byte[] tempFileBytes = File.ReadAllBytes(tempFilePath);
				string tempFileHash = BitConverter.ToString(sha1.ComputeHash(tempFileBytes)).Replace(Helpers.StringLookup.Get(138), string.Empty);
				if (embeddedHash == tempFileHash)
				{
					tempFileIsCurrent = true;
				}
				else
				{
					tempFileIsCurrent = false;
				}
			}
			else
			{
				tempFileIsCurrent = false;
			}
		}
		// The file is rewritten only when it is missing or its hash differs; a matching file is
		// reused as it is.
		if (!tempFileIsCurrent)
		{
			File.WriteAllBytes(tempFilePath, assemblyBytes);
		}
		assembly = Assembly.LoadFile(tempFilePath);
		loadedAssemblies.Add(assembly.FullName, assembly);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Assembly Get(string assemblyFullName)
	{
		if (loadedAssemblies == null || loadedAssemblies.Count == 0)
		{
			return null;
		}
		if (loadedAssemblies.ContainsKey(assemblyFullName))
		{
			return loadedAssemblies[assemblyFullName];
		}
		return null;
	}
}
