/*
 * Accepts a file name, size and overlay flag but ignores them, keeping data in memory and logging
 * a wrong-service warning.
 */
using Bridavia.Services.Bootstrapper;

public class NSDatabase : MemoryDatabase
{
    public NSDatabase(string filename, long size, bool usesOverlay = false)
    {
        Utils.WarningWrongService<NSDatabase, MemoryDatabase>();
    }
}
