/// <summary>
/// The prototype's paths namespace that the mod upload result imports; nothing of it is used.
/// </summary>
namespace Proto.Paths
{
}
