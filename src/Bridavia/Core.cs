using System;
using System.Collections.Generic;
using Bridavia.Services;

namespace Bridavia
{
    /// <summary>
    /// Service locator: the bootstrapper registers one instance per service type, and the game asks
    /// for it with Get. Log is the registered ILogService.
    /// </summary>
    public static class Core
    {
        private static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public static ILogService Log => Get<ILogService>();

        /// <summary>
        /// Throws when the service was never registered, naming the type asked for.
        /// </summary>
        public static T Get<T>()
        {
            if (services.TryGetValue(typeof(T), out object service))
                return (T)service;
            throw new InvalidOperationException($"Service {typeof(T).Name} is not registered");
        }

        /// <summary>
        /// A later registration of the same type replaces the earlier one.
        /// </summary>
        public static T Register<T>(T service)
        {
            services[typeof(T)] = service;
            return service;
        }

        public static void Clear() => services.Clear();
    }
}
