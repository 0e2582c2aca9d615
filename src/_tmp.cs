// Temporary: the namespaces of stand-ins that issue 3 writes (TextMeshPro, I2, UnityEngine.UI),
// which src/SceneProvider.cs, SessionProvider.cs, ILifeService.2.cs and SteamManagerInstancer.cs
// import without using any type. To be dropped once issue 3's stand-ins are merged.
namespace TMPro { }
namespace I2.Loc { }
namespace UnityEngine.UI { }
