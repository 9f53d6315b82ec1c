// Part of the stand-in for the Windows Runtime: marks the assembly.
[assembly: System.Reflection.AssemblyDescription("Stand-in for the Windows Runtime")]
