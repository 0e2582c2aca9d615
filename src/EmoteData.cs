/*
 * Value type for one chat emote: its ID, the start and end indexes it covers in the message, and
 * its name and image URL, compared field by field.
 */
using System;

public struct EmoteData : IEquatable<EmoteData>
{
    public int id;
    public int startIndex;
    public int endIndex;
    public string name;
    public string imageUrl;

    public bool Equals(EmoteData other)
    {
        return id == other.id && startIndex == other.startIndex && endIndex == other.endIndex && name == other.name && imageUrl == other.imageUrl;
    }
}
