namespace dallenia.Properties
{
    /// <summary>
    /// The program's settings, read from the applicationSettings section of its .config file.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Immediate mode: when True, a backup starts at load and the program exits when it ends.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool now
        {
            get { return ((bool)(this["now"])); }
        }
    }
}
