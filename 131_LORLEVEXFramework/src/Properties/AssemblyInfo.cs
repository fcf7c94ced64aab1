using System.Runtime.CompilerServices;

// The public framework API (289) wraps the navigation items and view models that stay internal here.
[assembly: InternalsVisibleTo("LORLEVEXFrameworkAPI")]
