/*
 * One entity item as received, with creator, modifier, owner and owning group each held as a
 * nested SecurityPrincipal and both dates kept as text.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Miletra.ResponseClasses
{
    [DataContract]
	public class EntityItem
	{
        [DataMember(Name="oid")]
        public int ID { get;private set;}

        [DataMember(Name = "title")]
        public string Title { get; private set; }

		[DataMember(Name = "creator")]
        public SecurityPrincipal Creator { get; private set; }

        [DataMember(Name = "modifiedby")]
        public SecurityPrincipal ModifiedBy { get; private set; }

        [DataMember(Name = "owner")]
        public SecurityPrincipal Owner { get; private set; }

        [DataMember(Name = "owninggroup")]
        public SecurityPrincipal OwningGroup { get; private set; }

        /// <summary>
        /// Kept as raw text like the modified date; no date parsing happens here.
        /// </summary>
        [DataMember(Name = "createddate")]
        public string CreatedDate { get; private set; }

        [DataMember(Name = "modifieddate")]
        public string ModifiedDate { get; private set; }

        [DataMember(Name = "securitylabel")]
        public SecurityLabel SecurityLabel { get; private set; }

        /// <summary>
        /// The wire field extendedattributes fills this list, whose entries carry name, type, value
        /// type and value as strings.
        /// </summary>
        [DataMember(Name="extendedattributes")]
        public IList<CustomAttribute> CustomAttributes { get; private set; }
	}
}
