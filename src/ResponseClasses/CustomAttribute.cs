using System.Runtime.Serialization;
namespace Miletra.ResponseClasses
{
    /// <summary>
    ///  custom attribute
    /// </summary>
    [DataContract]
    public class CustomAttribute
    {
        /// <summary>
        /// The Name of the CustomAttribute
        /// </summary>
        [DataMember(Name = "name")]
        public string Name { get; private set; }

        /// <summary>
        /// The type of the CustomAttribute
        /// </summary>
        [DataMember(Name = "type")]
        public string Type { get; private set; }

        /// <summary>
        /// The ValueType of the CustomAttribute
        /// </summary>
        [DataMember(Name = "valuetype")]
        public string BaseType { get; private set; }

        /// <summary>
        /// The Value of the CustomAttribute
        /// </summary>
        [DataMember(Name = "value")]
        public string Value { get; private set; }
    }
}
