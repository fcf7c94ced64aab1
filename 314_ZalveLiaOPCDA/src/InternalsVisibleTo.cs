using System.Runtime.CompilerServices;

// The loader's rules (project load command, network configuration file) are tested directly.
[assembly: InternalsVisibleTo("Opc.Tests")]
