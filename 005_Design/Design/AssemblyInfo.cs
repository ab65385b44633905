// Own code: the tests drive 005's internal dialogs and nodes directly.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]
