using System.Reflection;

[assembly: AssemblyTitle("TDIDemo")]
[assembly: AssemblyProduct("TDIDemo")]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
