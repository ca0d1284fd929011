// Stand-in for the Full Inspector plug-in: its settings, and the settings processors that it
// runs on load.
using System;
using System.Linq;
using System.Reflection;

namespace FullInspector
{
    public interface fiSettingsProcessor
    {
        void Process();
    }

    public static class fiSettings
    {
        public static string RootDirectory = "Assets/FullInspector2/";

        /// <summary>
        /// On first use, as the plug-in does on load: creates each processor found in the loaded
        /// assemblies and calls Process().
        /// </summary>
        static fiSettings()
        {
            var processors = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
                .Where(t => typeof(fiSettingsProcessor).IsAssignableFrom(t) && t.IsClass && !t.IsAbstract);
            foreach (var type in processors) ((fiSettingsProcessor)Activator.CreateInstance(type)).Process();
        }

        private static Type[] Types(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null).ToArray();
            }
        }
    }
}
