/*
 * Describes one module entry of the configuration section: a unique name and a path to the module
 * assembly. Both values live in the base element's property bag under the keys "name" and
 * "module", and Name is the key ModulesCollection uses to index entries.
 */
using System.Reflection;

namespace Skeleton.Configuration
{
    /// <summary>
    /// Configuration element of module setup.
    /// </summary>
    public class ModuleConfigElement : System.Configuration.ConfigurationElement
    {
        /// <summary>
        /// Needed by ModulesCollection.CreateNewElement, which builds empty elements that the
        /// configuration system then fills from the file's attributes.
        /// </summary>
        public ModuleConfigElement()
        { }

        public ModuleConfigElement(string name, string module)
        {
            Name = name;
            Module = module;
        }

        /// <summary>
        /// The unique name of module.
        /// </summary>
        [
           System.Configuration.ConfigurationProperty("name", IsRequired = true, IsKey = true)
        ]
        public string Name
        {
            get
            {
                return (string)base["name"];
            }
            set
            {
                base["name"] = value;
            }
        }

        /// <summary>
        /// Full path to module assembly.
        /// </summary>
        [
            System.Configuration.ConfigurationProperty("module", IsRequired = true)
        ]
        public string Module
        {
            get 
            {
                return (string)base["module"];
            }
            set
            {
                base["module"] = value;
            }
        }
    }
}
