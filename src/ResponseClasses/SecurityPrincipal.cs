using System.Runtime.Serialization;
namespace Miletra.ResponseClasses
{
    /// <summary>
    /// A Security Principal. Usually a User or a Group
    /// </summary>
    [DataContract]
    public class SecurityPrincipal
    {
        /// <summary>
        /// The Id of the SecurityPrincipal
        /// </summary>
        [DataMember(Name="oid")]
        public int ID { get; private set; }

        /// <summary>
        /// The FirstName of the SecurityPrincipal
        /// </summary>
        [DataMember(Name="firstname")]
        public string FirstName { get; private set; }

        /// <summary>
        /// The LastName of the SecurityPrincipal
        /// </summary>
        [DataMember(Name="lastname")]
        public string LastName { get; private set; }

        /// <summary>
        /// The Login of the SecurityPrincipal
        /// </summary>
        [DataMember(Name="login")]
        public string Login { get; private set; }

        /// <summary>
        /// The Mail address of the SecurityPrincipal
        /// </summary>
        [DataMember(Name="email")]
        public string MailAddress { get; private set; }

        /// <summary>
        /// The name of the Group of the SecurityPrincipal
        /// </summary>
        [DataMember(Name="name")]
        public string Name { get; private set; }

        /// <summary>
        /// The weight of the SecurityPrincipal
        /// </summary>
        [DataMember(Name="weight")]
        public int Weight { get; private set; }

        /// <summary>
        /// The SecurityPrincipalType of the SecurityPrincipal
        /// </summary>
        [DataMember(Name="type")]
        public SecurityPrincipalType PrincipalType { get; private set; }
		
        /// <summary>
        /// Private so that instances come only from deserialization, which does not call
        /// constructors.
        /// </summary>
        private SecurityPrincipal() { }
    }
}
