/*
 * Holds the prototype pause resource path, apart from the global ServiceResources.
 */
namespace Proto.Services
{
    public static class ServiceResources
    {
        public const string PAUSE = "Architecture/ProtoPause";
    }
}
