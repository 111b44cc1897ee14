using System.Windows.Forms;
using System.Configuration;
using System.Diagnostics;

namespace Garvaren.MotorSizer.Properties
{
    // This class allows you to handle specific events on the settings class:
    //  The SettingChanging event is raised before a setting's value is changed.
    //  The PropertyChanged event is raised after a setting's value is changed.
    //  The SettingsLoaded event is raised after the setting values are loaded.
    //  The SettingsSaving event is raised before the setting values are saved.
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(ApplicationSettingsBase.Synchronized(new Settings())));

        public Settings()
        {
            this.SettingChanging += SettingChangingEventHandler;
        }

        private void SettingChangingEventHandler(object sender, SettingChangingEventArgs e)
        {
            if (e.SettingName == "Precision")
            {
                if ((int)e.NewValue < 0 || (int)e.NewValue > 15)
                {
                    e.Cancel = true;
                }
            }
        }

        private void SettingsSavingEventHandler(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [UserScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("4")]
        public int Precision
        {
            get
            {
                return ((int)(this["Precision"]));
            }
            set
            {
                this["Precision"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("New")]
        public OnStartupLoad OnStartupLoad
        {
            get
            {
                return ((OnStartupLoad)(this["OnStartupLoad"]));
            }
            set
            {
                this["OnStartupLoad"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("")]
        public string PrevProject
        {
            get
            {
                return ((string)(this["PrevProject"]));
            }
            set
            {
                this["PrevProject"] = value;
            }
        }

        [UserScopedSettingAttribute()]
        [DebuggerNonUserCodeAttribute()]
        [DefaultSettingValueAttribute("MaximumSelectedUnit")]
        public PlotWhichUnit UseWhichUnitForPlots
        {
            get
            {
                return ((PlotWhichUnit)(this["UseWhichUnitForPlots"]));
            }
            set
            {
                this["UseWhichUnitForPlots"] = value;
            }
        }
    }
}
