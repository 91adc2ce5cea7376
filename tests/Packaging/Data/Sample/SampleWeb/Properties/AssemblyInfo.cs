using System.Reflection;

[assembly: AssemblyTitle("SampleWeb")]
[assembly: AssemblyVersion("1.0.0.0")]
