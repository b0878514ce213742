using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Enterprise.Common.Tests")]
