using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Linq;
using Skeleton.Configuration;

namespace Skeleton
{
    /// <summary>
    /// This class manage assembly with DAL and BLL classes (object wrapping database and business layer).
    /// </summary>
    public class ModuleManager 
    {
        /// <summary>
        /// List of loaded modules.
        /// </summary>
        private List<Assembly> modules = new List<Assembly>();
        
        private ISkeletonEventLog eventLog = null;

        public ModuleManager() { }

        public ModuleManager(ISkeletonEventLog eventLog)
        {
            this.eventLog = eventLog;
        }

        public void Initialize()
        {
            LoadModules();
        }

        /// <summary>
        /// Load all DLLs from specified directory.
        /// </summary>
        private void LoadModules()
        {
            modules.Clear();

            SkeletonSection skeletonConfig = ConfigurationManager.GetSection("skeleton") as SkeletonSection;

            if (skeletonConfig != null)
            {
                string modulePath;

                foreach (ModuleConfigElement element in skeletonConfig.Modules)
                {
                    modulePath = element.Module;

                    //if module path doesn't exists, but it's relative,
                    if (!File.Exists(modulePath) && !Path.IsPathRooted(modulePath))
                    {
                        //use AppDomain.CurrentDomain.BaseDirectory
                        modulePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, modulePath);
                    }


                    try
                    { modules.Add(Assembly.LoadFrom(modulePath)); }
                    catch (Exception ex)
                    { WriteToEventLog(EventSeverity.Error, ex.ToString()); }
                }
            }
        }

        #region Event Logger

        private void WriteToEventLog(EventSeverity severity, string message)
        {
            if (eventLog != null)
            {
                eventLog.Write(severity, message);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets list of loaded modules.
        /// </summary>
        public List<Assembly> Modules
        {
            get
            {
                return modules;
            }
        }

        #endregion
    }
}
