/*
 * Holds the module entries of the configuration section as a keyed map, where each entry is keyed
 * by its Name and the file's add, remove and clear directives apply. The configuration system
 * creates entries through CreateNewElement and indexes them through GetElementKey. The public
 * members wrap the protected base operations with ModuleConfigElement-typed signatures.
 */
using System;
using System.Configuration;

namespace Skeleton.Configuration
{
    /// <summary>
    /// Collection of skeleton.config section.
    /// </summary>
    public class ModulesCollection : ConfigurationElementCollection
    {
        public ModulesCollection()
            : base()
        { }
        public override ConfigurationElementCollectionType CollectionType
        {
            get
            {
                return ConfigurationElementCollectionType.AddRemoveClearMap;
            }
        }
        protected override ConfigurationElement CreateNewElement()
        {
            return new ModuleConfigElement();
        }

        protected override object GetElementKey(System.Configuration.ConfigurationElement element)
        {
            return ((ModuleConfigElement)element).Name;
        }

        public ModuleConfigElement this[int index]
        {
            get
            {
                return (ModuleConfigElement)BaseGet(index);
            }
            set
            {
                // Replacing at an index removes the old entry first, so the new element lands at
                // the same position.
                if (BaseGet(index) != null)
                {
                    BaseRemoveAt(index);
                }
                BaseAdd(index, value);
            }
        }

        /// <summary>
        /// Hides the base property indexer so that a string looks up an entry by its Name key.
        /// </summary>
        new public ModuleConfigElement this[string Name]
        {
            get
            {
                return (ModuleConfigElement)BaseGet(Name);
            }
        }


        public int IndexOf(ModuleConfigElement module)
        {
            return BaseIndexOf(module);
        }

        public void Add(ModuleConfigElement module)
        {
            BaseAdd(module);
        }

        protected override void BaseAdd(ConfigurationElement element)
        {
            // Passing false means adding an entry whose Name already exists raises no exception.
            BaseAdd(element, false);
        }

        public void Remove(ModuleConfigElement module)
        {
            if (BaseIndexOf(module) >= 0)
                BaseRemove(module.Name);
        }
        public void RemoveAt(int index)
        {
            BaseRemoveAt(index);
        }

        public void Remove(String name)
        {
            BaseRemove(name);
        }

        new public void Clear()
        {
            BaseClear();
        }
    }
}
