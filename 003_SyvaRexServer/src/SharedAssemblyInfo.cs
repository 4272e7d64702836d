using System.Reflection;

#if DEBUG
[assembly: AssemblyConfiguration(".Net 4.0 Debug")]
#else
[assembly: AssemblyConfiguration(".Net 4.0 Release")]
#endif
