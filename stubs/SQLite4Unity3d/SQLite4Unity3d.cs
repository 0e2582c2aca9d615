// Stand-in for SQLite4Unity3d (SQLite for Unity): plain stand-in of its namespace only. The mod
// records import it and call nothing of it.
namespace SQLite4Unity3d
{
    /// <summary>Holds the namespace in the stand-ins' assembly; not part of the library's surface.</summary>
    internal static class NamespaceHolder { }
}
