/*
 * Exposes a configuration section whose "modules" element is read as a collection, where entries
 * are added with "add", removed with "remove" and cleared with "clear".
 */
using System.Configuration;

namespace Skeleton.Configuration
{
    public class SkeletonSection : ConfigurationSection
    {
        [ConfigurationProperty("modules", IsDefaultCollection = false)]
        [ConfigurationCollection(typeof(ModulesCollection), AddItemName = "add", ClearItemsName = "clear", RemoveItemName = "remove")]
        public ModulesCollection Modules
        {
            get
            {
                return (ModulesCollection)base["modules"];
            }
        }
    }
}
