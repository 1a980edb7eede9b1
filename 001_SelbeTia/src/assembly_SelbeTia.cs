using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

[assembly: TargetFramework(".NETFramework,Version=v4.6.2", FrameworkDisplayName = ".NET Framework 4.6.2")]
[assembly: AssemblyTitle("SelbeTia")]
[assembly: AssemblyDescription("Exports BOM and places it in a Native CAD file (eg. SOLIDWORKS document) managed under solidThinking PDM|SOLIDWORKS PDM|Enterprise PDM")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCompany("DraveTra NL")]
[assembly: AssemblyProduct("SelbeTia")]
[assembly: AssemblyCopyright("Copyright © DraveTra NL 2022")]
[assembly: AssemblyTrademark("")]
[assembly: AssemblyCulture("")]
[assembly: Guid("ace01fc9-740b-40ce-8b8c-375c402035ea")]
[assembly: AssemblyVersion("25.0.0.7")]
[assembly: AssemblyFileVersion("7.0.0.7")]
