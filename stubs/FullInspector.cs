// Stand-in for the Full Inspector plug-in: the settings that its processors adjust.
namespace FullInspector
{
    public interface fiSettingsProcessor
    {
        void Process();
    }

    public static class fiSettings
    {
        public static string RootDirectory = "Assets/FullInspector2/";
    }
}
