using System.Runtime.CompilerServices;

// The tests set the report data caches, whose setters are internal.
[assembly: InternalsVisibleTo("ELNOVAN.UI.Management.Tests")]
