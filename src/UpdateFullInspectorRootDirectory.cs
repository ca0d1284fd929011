using FullInspector;

/// <summary>
/// Updates the FullInspector's root directory to the asset's new folder location using a FullInspector deserializition callback
/// </summary>
public class UpdateFullInspectorRootDirectory : fiSettingsProcessor {
    #region fiSettingsLoader Members

    // Called by FullInspector to process the fiSettings instance
    public void Process() {
        // Project-relative path with a trailing slash. Moving the plugin folder means updating it.
        fiSettings.RootDirectory = "Assets/vendor/FullInspector2/";
    }
    #endregion
}
