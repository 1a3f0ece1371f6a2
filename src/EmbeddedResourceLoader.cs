/*
 * On the first call only, adds a fallback that answers failed assembly loads with the matching
 * resource embedded in this assembly.
 */
using System;
using System.IO;
using System.Reflection;

namespace EmbeddedResources
{
    public static class EmbeddedResourceLoader
    {
        static bool initialized;

        // The first call loads any assembly that cannot be found from the manifest resource of its name.
        public static void EnsureInitialized()
        {
            if (initialized)
                return;
            // Set before subscribing, so later calls add no second handler.
            initialized = true;
            AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
            {
                using (Stream stream = typeof(EmbeddedResourceLoader).Assembly.GetManifestResourceStream(new AssemblyName(args.Name).Name))
                {
                    if (stream == null)
                        return null;
                    var bytes = new byte[stream.Length];
                    stream.Read(bytes, 0, bytes.Length);
                    return Assembly.Load(bytes);
                }
            };
        }
    }
}
