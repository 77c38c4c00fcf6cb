using System.Runtime.CompilerServices;

// PrtAlertManager and DataStorage are internal; the tests reach them.
[assembly: InternalsVisibleTo("JetAdvice.Tests")]
