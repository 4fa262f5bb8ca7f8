/*
 * Wraps a single string in a data contract named CsvString, so it serializes as an object with one
 * Content member.
 */
using System.Runtime.Serialization;

namespace Skeleton.Contracts
{
    [DataContract(Name="CsvString")]
    public sealed class CsvString
    {
        public CsvString()
        {
        }

        public CsvString(string content)
        {
            this.Content = content;
        }

        [DataMember(Name="Content")]
        public string Content { get; set; }
    }
}
