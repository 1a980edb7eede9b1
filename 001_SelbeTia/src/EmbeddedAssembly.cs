using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

public class EmbeddedAssembly
{
	private static Dictionary<string, Assembly> loadedAssemblies;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Load(string embeddedResource, string fileName)
	{
		if (loadedAssemblies == null)
		{
			loadedAssemblies = new Dictionary<string, Assembly>();
		}
		byte[] array = null;
		Assembly assembly = null;
		using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(embeddedResource))
		{
			if (stream == null)
			{
				throw new Exception(embeddedResource + Helpers.StringLookup.Get(62));
			}
			array = new byte[stream.Length];
			// A single Read call is assumed to fill the whole buffer.
			stream.Read(array, 0, (int)stream.Length);
			try
			{
				assembly = Assembly.Load(array);
				// Dictionary.Add throws if an assembly with the same full name was already loaded,
				// so each resource must be loaded once only.
				loadedAssemblies.Add(assembly.FullName, assembly);
				return;
			}
			catch
			{
				// fall back to loading from a temporary file
			}
		}
		bool flag = false;
		string text = "";
		SHA1CryptoServiceProvider sHA1CryptoServiceProvider;
		using (sHA1CryptoServiceProvider = new SHA1CryptoServiceProvider())
		{
			// The hash compares only the embedded bytes with any copy already in the temp folder,
			// so an up-to-date file is reused and a stale or different one is overwritten.
			string text2 = BitConverter.ToString(sHA1CryptoServiceProvider.ComputeHash(array)).Replace(Helpers.StringLookup.Get(138), string.Empty);
			text = Path.GetTempPath() + fileName;
			if (File.Exists(text))
			{
				byte[] buffer2 = File.ReadAllBytes(text);
				string text3 = BitConverter.ToString(sHA1CryptoServiceProvider.ComputeHash(buffer2)).Replace(Helpers.StringLookup.Get(138), string.Empty);
				if (text2 == text3)
				{
					flag = true;
				}
				else
				{
					flag = false;
				}
			}
			else
			{
				flag = false;
			}
		}
		if (!flag)
		{
			File.WriteAllBytes(text, array);
		}
		// LoadFile keeps the temp file locked while the assembly is loaded, which stops later
		// writes to that path.
		assembly = Assembly.LoadFile(text);
		loadedAssemblies.Add(assembly.FullName, assembly);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static Assembly Get(string assemblyFullName)
	{
		// Returns null for unknown names and before any Load call.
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
