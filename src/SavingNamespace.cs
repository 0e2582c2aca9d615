/// <summary>
/// The saving namespace the progression sets import; the save types themselves stand in the global
/// namespace, where their callers use them.
/// </summary>
namespace Reventure.Saving
{
}
