/*
 * Keeps the database's key/value dictionary in one file and keeps the previous file as a backup in
 * a Backup subfolder. The dictionary is written as a Base64 string through BinaryWriter. A save
 * writes to a randomly named file in the same folder, moves the current file to the backup path,
 * and then moves the new file into place. A load decodes the Base64 and parses the JSON. If the
 * main file is empty or unreadable, the load falls back to the backup. An unreadable backup is
 * renamed with a _corrupted suffix, and the load yields an empty dictionary. OnPreLoad creates the
 * Backup folder.
 */
using System.IO;
using System.Collections.Generic;
using System;
using Newtonsoft.Json;
using UnityEngine;
using System.Text;

public class BinaryFileDatabase : AbstractDatabase<BinaryMetadata>
{
    private const string utf8Tag = "UTF8";
    private const string asciiTag = "ASCII";
    private const string oldFilePrefix = "old_";
    private const string backupFolder = "Backup";
    private const string encodingKey = "db_encoding";

    /// <summary>
    /// With metadata.folder Saves and metadata.name game.sav, this is Saves/Backup/old_game.sav,
    /// using the platform separator.
    /// </summary>
    private string backupFilePath => backupPath + Path.DirectorySeparatorChar + oldFilePrefix + metadata.name;
    private string backupPath => metadata.folder + Path.DirectorySeparatorChar + backupFolder;

    public BinaryFileDatabase(string path, bool usesOverlay = false) : 
        base(new BinaryMetadata { path = path }, usesOverlay: usesOverlay)
    {
        // Every save is encoded as UTF-8, so the marker goes into the cache before the first save
        // takes its bytes, and later loads decode it that way.
        SetCacheOnly(encodingKey, utf8Tag);
    }

    protected override void OnPreLoad()
    {
        CreateBackupDirectory();
    }

    private void CreateBackupDirectory()
    {
        if (!Directory.Exists(backupPath))
        {
            Directory.CreateDirectory(backupPath);
        }
    }

    protected override Dictionary<string, string> Load()
    {
        return LoadData(metadata.path);
    }

    private Dictionary<string, string> LoadData(string path)
    {
        Dictionary<string, string> data = null;
        try
        {
            // OpenOrCreate turns a missing file into an empty one, so the load takes the
            // zero-length branch instead of throwing.
            var auxFileStream = new FileStream(path, FileMode.OpenOrCreate);
            using (auxFileStream)
            {
                if (auxFileStream.Length > 0)
                {
                    BinaryReader reader;
                    using (reader = new BinaryReader(auxFileStream))
                    {
                        // Write(string) stored a length-prefixed string, and ReadString reads that
                        // whole Base64 text back.
                        var bytes = Convert.FromBase64String(reader.ReadString());
                        // The bytes are first read as ASCII just to find the marker. Files without
                        // one are tagged ASCII in memory. Files marked UTF8 are parsed again from
                        // the same bytes, so non-ASCII characters survive.
                        data = JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.ASCII.GetString(bytes));
                        if (!data.ContainsKey(encodingKey))
                        {
                            data.Add(encodingKey, asciiTag);
                        }
                        else if (data[encodingKey].Contains(utf8Tag))
                        {
                            data = JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(bytes));
                        }
                    }
                }
                else if (path != backupFilePath)
                {
                    // An empty main file falls back to the backup. The path check ends the
                    // recursion when the backup itself is empty.
                    data = LoadData(backupFilePath);
                }
                else
                {
                    data = new Dictionary<string, string>();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogWarning("File Database: " + e.Message);
            // A backup that fails to load is moved aside to path_corrupted, replacing any earlier
            // copy, and the load yields no data.
            if (path == backupFilePath)
            {
                data = new Dictionary<string, string>();
                File.Delete(path + "_corrupted");
                File.Move(path, path + "_corrupted");
            }
            else
            {
                // A main file that fails to load falls back to the backup, which is tried once
                // more through the branch above.
                data = LoadData(backupFilePath);
            }
        }
        return data;
    }

    protected override void SaveBytes(byte[] data)
    {
        // The content goes to a new file first, so the current file is replaced only after the
        // write returned true.
        var provisionalName = metadata.folder + Path.DirectorySeparatorChar + Path.GetRandomFileName();
        if (WriteFile(provisionalName, Convert.ToBase64String(data)))
            ChangeToOriginalFilename(provisionalName);
    }

    /// <summary>
    /// The steps run in this order: delete the old backup, move the current file to the backup
    /// path, then move the provisional file in. If the last move fails, the next load finds no main
    /// file, creates it empty and reads the backup.
    /// </summary>
    private void ChangeToOriginalFilename(string provisionalName)
    {
        try
        {
            if (File.Exists(metadata.path))
            {
                if (File.Exists(backupFilePath))
                {
                    File.Delete(backupFilePath);
                }
                File.Move(metadata.path, backupFilePath);
            }
            File.Move(provisionalName, metadata.path);
        }
        catch(IOException e)
        {
            Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Returns true only when the write finished without an IOException. The finally closes the
    /// writer on the failing path.
    /// </summary>
    private bool WriteFile(string path, string content)
    {
        BinaryWriter writer = null;
        try
        {
            FileStream fileStream = new FileStream(path, FileMode.Create);
            writer = new BinaryWriter(fileStream);
            writer.Write(content);
            writer.Close();
            return true;
        }
        catch(IOException e)
        {
            Debug.Log(e.Message);
            return false;
        }
        finally
        {
            if (writer != null)
            {
                writer.Close();
            }
        }
    }
}
