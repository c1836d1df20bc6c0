using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("LanriLor.Tests")]
