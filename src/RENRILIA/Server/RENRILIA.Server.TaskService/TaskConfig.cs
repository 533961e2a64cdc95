/*
 * Keeps one shared DataConfigReader, set up from the service's application settings, and uses it
 * to fetch task configuration text and parse it as XML. The instance is built when the class is
 * first used. GetCurrentPath finds the folder of the loaded TaskService assembly, which resolves
 * relative paths both here and in Task.
 */
using System;
using System.Xml;
using System.ServiceProcess;
using System.Timers;
using System.IO;

namespace TaskService
{
    /// <summary>
    /// Singleton class, TaskConfig.
    /// </summary>
    public class TaskConfig : RENRILIA.Lib.Data.DataConfigReader
    {
        /// <summary>
        /// Singleton by static filed.
        /// </summary>
        private static TaskConfig taskConfig = new TaskConfig();

        /// <summary>
        /// Private constructor.
        /// </summary>
        private TaskConfig()
        {
            this.Initialize();
        }

        /// <summary>
        /// Return singleton instance.
        /// </summary>
        /// <returns>TaskConfig instance.</returns>
        public static TaskConfig GetInstance()
        {
            return taskConfig;
        }

        /// <summary>
        /// Load Task config file.
        /// </summary>
        /// <param name="name">Config Name.</param>
        /// <returns>XmlDocument.</returns>
        public XmlDocument GetTaskConfig(string name)
        {
            // The loaded object is used through ToString. Null or blank text returns null, and
            // text that is not well-formed XML makes LoadXml throw XmlException.
            object dataConfig = base.LoadDataConfig(name);
            if (dataConfig == null || dataConfig.ToString().Trim() == "")
            {
                return null;
            }

            XmlDocument doc = new XmlDocument();
            doc.LoadXml(dataConfig.ToString());
            return doc;
        }

        /// <summary>
        /// Return TaskService application full path.
        /// </summary>
        /// <returns></returns>
        public string GetCurrentPath()
        {
            System.Reflection.Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            foreach (System.Reflection.Assembly assembly in assemblies)
            {
                // The result keeps its trailing backslash so a relative path can be appended
                // directly. When no assembly with that exact simple name is loaded, the empty
                // string is returned.
                if (assembly.GetName().Name == "TaskService")
                {
                    return assembly.Location.Substring(0, assembly.Location.LastIndexOf(@"\") + 1);
                }
            }
            return "";
        }

        /// <summary>
        /// Initial from application settings.
        /// </summary>
        private void Initialize()
        {
            base.SourceType = TaskService.Properties.Settings.Default.SourceType;
            base.DataSource = TaskService.Properties.Settings.Default.DataSource;
            base.TableName = TaskService.Properties.Settings.Default.Table;
            base.KeyColumnName = TaskService.Properties.Settings.Default.KeyColumnName;
            base.KeyValue = TaskService.Properties.Settings.Default.KeyValue;
            base.SrcColumnName = TaskService.Properties.Settings.Default.SrcColumnName;
            // An existing directory is used as given; otherwise the setting is treated as relative
            // to the assembly folder.
            if (Directory.Exists(TaskService.Properties.Settings.Default.Path))
            {
                base.Path = TaskService.Properties.Settings.Default.Path;
            }
            else
            {
                base.Path = GetCurrentPath() + TaskService.Properties.Settings.Default.Path;
            }
        }
    }
}
