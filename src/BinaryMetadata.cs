using System.IO;

public struct BinaryMetadata : IDatabaseMetadata
{
    public string path; // Includes file name (works as a file)

    public string folder => Path.GetDirectoryName(path);
    public string name => Path.GetFileName(path);
}
