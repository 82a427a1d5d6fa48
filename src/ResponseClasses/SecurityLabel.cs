using System.Runtime.Serialization;

namespace Miletra.ResponseClasses
{
    /// <summary>
    /// A SecurityLabel
    /// </summary>
    [DataContract]
    public class SecurityLabel
    {
        /// <summary>
		/// The Label Type
		/// </summary>
        [DataMember(Name="typecode")]
        public SecurityLabelType Type { get; private set; }

		/// <summary>
        /// The Id of the SecurityLabel
        /// </summary>
        [DataMember(Name = "oid")]
        public int ID { get; private set; }

		/// <summary>
        /// The Name of the SecurityLabel
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; private set; }
    }
}
