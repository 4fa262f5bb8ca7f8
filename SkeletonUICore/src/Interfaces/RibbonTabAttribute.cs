using System;

namespace Skeleton.Interfaces {
    /// <summary>
    /// Definuje kartu na ribbonu
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
    public sealed class RibbonTabAttribute : Attribute {
        public RibbonTabAttribute(Guid id) {
            Id = id;
        }
        public RibbonTabAttribute(string id) : this(new Guid(id)) {
        }
        /// <summary>
        /// Identifikátor karty
        /// </summary>
        public Guid Id { get; private set; }
        /// <summary>
        /// Hlavička
        /// </summary>
        public string Header { get; set; }
    }
}
