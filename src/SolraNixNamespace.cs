/// <summary>
/// The tools namespace the switches import; nothing of it is used, so it stands here empty.
/// </summary>
namespace SolraNix.Tools.Extensions
{
}
