/*
 * Generated application settings class that declares no settings and exposes one shared instance
 * through Default.
 */
using System.CodeDom.Compiler;
using System.Configuration;

namespace TUB.Properties
{
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks the single instance as thread-safe before it is stored.
        /// </summary>
        private static Settings defaultInstance = (Settings)global::System.Configuration.SettingsBase.Synchronized(new Settings());
        public Settings()
        {
        }

        public static Settings Default => defaultInstance;
    }
}
