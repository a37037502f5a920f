/*
 * Hooks into installation run by the .NET installer tooling. Both the install and commit steps
 * write the UseLocalStore value into the installed executable's .config file. They then run that
 * executable with arguments that make it clear its template storage and exit. The value comes from
 * an installer context parameter, and a missing parameter and an empty one map to different
 * values. Both steps need the assemblypath context parameter and only log a message when it is
 * absent.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Xml;

namespace Pelnero.Dematerializare
{
    /// <summary>
    /// RunInstaller(true) lets the installer tooling find and run this class from the assembly.
    /// </summary>
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;

        public Installer()
        {
            InitializeComponent();
        }

        public override void Install(IDictionary stateSaver)
        {
            base.Install(stateSaver);
            UpdateSettingFromContext(stateSaver, "UseLocalStore", "0", "1", "configuration/applicationSettings/Pelnero.Dematerializare.Properties.Settings/setting[@name='UseLocalStore']/value");
            RunApplication("Silent DeleteTemplatesStorage");
        }

        public override void Commit(IDictionary stateSaver)
        {
            base.Commit(stateSaver);
            UpdateSettingFromContext(stateSaver, "UseLocalStore", "0", "1", "configuration/applicationSettings/Pelnero.Dematerializare.Properties.Settings/setting[@name='UseLocalStore']/value");
            RunApplication("Silent DeleteTemplatesStorage");
        }

        /// <summary>
        /// Chooses defaultValue when the parameter is absent, emptyValue when it is present but
        /// empty, and otherwise its text. With the calls above, no parameter gives 1 and an empty
        /// one gives 0. The choice is recorded in stateSaver before the config file is touched, so
        /// it is kept even when assemblypath is missing.
        /// </summary>
        private void UpdateSettingFromContext(IDictionary stateSaver, String parameter, String emptyValue, String defaultValue, String xPath)
        {
            String valueToWrite = defaultValue;

            if (Context.Parameters.ContainsKey(parameter))
            {
                if (String.IsNullOrEmpty(Context.Parameters[parameter]))
                {
                    valueToWrite = emptyValue;
                }
                else
                {
                    valueToWrite = Context.Parameters[parameter];
                }
            }

            stateSaver[parameter] = valueToWrite;

            if (!Context.Parameters.ContainsKey("assemblypath"))
            {
                Context.LogMessage("Context does not contain 'assemblypath' parameter");
                return;
            }

            String assemblyPath = Context.Parameters["assemblypath"];
            // The configuration file sits beside the executable with .config appended, so app.exe
            // maps to app.exe.config.
            String configFile = String.Format("{0}.config", assemblyPath);

            UpdateSetting(configFile, xPath, valueToWrite);
        }

        /// <summary>
        /// Starts the installed executable with the given arguments and blocks until it exits;
        /// Program.PreParseArguments treats exactly Silent DeleteTemplatesStorage as a request to
        /// delete the storage and return before any UI.
        /// </summary>
        private void RunApplication(String arguments)
        {
            if (!Context.Parameters.ContainsKey("assemblypath"))
            {
                Context.LogMessage("Context does not contain 'assemblypath' parameter");
                return;
            }

            String assemblyPath = Context.Parameters["assemblypath"];            
            using (Process process = new Process())
            {
                process.StartInfo.FileName = assemblyPath;
                process.StartInfo.Arguments = arguments;
                process.Start();
                process.WaitForExit();
            }
        }

        private void UpdateSetting(String configFile, String xPath, String value)
        {
            XmlDocument configDocument = new XmlDocument();
            configDocument.Load(configFile);

            XmlNode potentialNode = configDocument.SelectSingleNode(xPath);

            // A setting not found at xPath is only logged, and the file is left unsaved.
            if (potentialNode == null)
            {
                Context.LogMessage(String.Format("Cannot find setting '{0}' in file '{1}'", xPath, configFile));
                return;
            }

            // InnerXml parses value as markup, so plain text such as 0 or 1 becomes the node's
            // text content.
            potentialNode.InnerXml = value;

            configDocument.Save(configFile);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
