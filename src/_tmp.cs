namespace Reventure.Saving {}
namespace TMPro { class _x {} }
namespace I2.Loc { class _x {} }
namespace Galaxy.Api { class _x {} }
namespace UnityEngine.UI { class _x {} }
