using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    /// <summary>
    /// Contract used to communicate handleable methods and tree building
    /// </summary>
    [DataContract(Name="Node")]
    public class NodeContract
    {
        /// <summary>
        /// Gets the path to the operation within the service
        /// </summary>
        [DataMember(Order=0)]
        public string Path { get; set; }
        /// <summary>
        /// Gets the human-firendly description /summary of the function of the operation
        /// </summary>
        [DataMember(Order=1)]
        public string Description { get; set; }
        [DataMember(Order=2)]
        public string EntryMethod { get; set; }
        [DataMember(Order=3)]
        public string Class { get; set; }
        [DataMember(Order=4)]
        public string Module { get; set; }
    }
}
