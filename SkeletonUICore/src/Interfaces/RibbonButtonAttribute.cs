using System;

namespace Skeleton.Interfaces {
    /// <summary>
    /// Atribut definující tlačítko v ribbon menu
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple=true)]
    public sealed class RibbonButtonAttribute : Attribute {
        public RibbonButtonAttribute(Guid id, Guid groupId) {
            Id = id;
            GroupId = groupId;
        }
        public RibbonButtonAttribute(string id, string groupId) : this(new Guid(id), new Guid(groupId)) { }
        /// <summary>
        /// Identifikátor
        /// </summary>
        public Guid Id { get; private set; }
        /// <summary>
        /// Identifikátor skupiny
        /// </summary>
        public Guid GroupId { get; private set; }
        /// <summary>
        /// Název
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// Malý obrázek
        /// </summary>
        public string SmallImage { get; set; }
        /// <summary>
        /// Velký obrázek
        /// </summary>
        public string LargeImage { get; set; }
    }
}
