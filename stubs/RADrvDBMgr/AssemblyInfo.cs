// The version of the drive database manager that the stand-in plays (5.x: with virtual ports).
[assembly: System.Reflection.AssemblyFileVersion("5.0.0.0")]
