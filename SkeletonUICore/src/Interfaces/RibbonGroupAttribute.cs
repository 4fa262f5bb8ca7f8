using System;

namespace Skeleton.Interfaces {
    /// <summary>
    /// Definuje formulářovou tabulku na stránce ribbonu
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple=true)]
    public sealed class RibbonGroupAttribute : Attribute {
        public RibbonGroupAttribute(Guid id, Guid tabId) {
            Id = id;
            TabId = tabId;
        }
        public RibbonGroupAttribute(string id, string tabId) : this(new Guid(id), new Guid(tabId)) {
        }
        /// <summary>
        /// Identifikátor
        /// </summary>
        public Guid Id { get; private set; }
        /// <summary>
        /// Identifikátor karty
        /// </summary>
        public Guid TabId { get; private set; }
        /// <summary>
        /// Hlavička
        /// </summary>
        public string Header { get; set; }
    }
}
