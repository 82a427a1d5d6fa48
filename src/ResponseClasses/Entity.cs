/*
 * Describes one entity definition as received, filled by data contract serialization through the
 * private setters from lower-case wire fields, with the creator as a nested SecurityPrincipal.
 */
using System.Runtime.Serialization;

namespace Miletra.ResponseClasses
{
    [DataContract]
	public class Entity
	{
        [DataMember(Name = "oid")]
        public int ID { get; private set; }
		
        [DataMember(Name = "name")]
        public string Name { get; private set; }
		
        [DataMember(Name = "displayname")]
        public string DisplayName { get; private set; }
		
        /// <summary>
        /// The wire field collectionname fills this property, despite the differing name.
        /// </summary>
        [DataMember(Name = "collectionname")]
        public string PluralName { get; private set; }
		
        [DataMember(Name = "logicalname")]
        public string LogicalName { get; private set; }
		
        [DataMember(Name = "entitytypecode")]
        public int EntityTypeCode { get; private set; }
		
        /// <summary>
        /// Text from the type field, kept beside the numeric EntityTypeCode.
        /// </summary>
        [DataMember(Name = "type")]
        public string EntityTypeName { get; private set; }
		
        [DataMember(Name = "alias")]
        public string Alias { get; private set; }
		
        [DataMember(Name = "issecured")]
        public bool IsSecured { get; private set; }
		
        [DataMember(Name = "creator")]
        public SecurityPrincipal Creator { get; private set; }
		
        /// <summary>
        /// Dates stay as raw text; no parsing happens in this class.
        /// </summary>
        [DataMember(Name = "createddate")]
        public string CreatedDate { get; private set; }
		
        [DataMember(Name = "modifieddate")]
        public string ModifiedDate { get; private set; }
		
        /// <summary>
        /// The integer is read as it arrives; its bits are not interpreted in this class.
        /// </summary>
        [DataMember(Name = "associatedentitylinkmask")]
        public int AssociatedEntityLinkMask { get; private set; }
		
        [DataMember(Name = "description")]
        public string Description { get; private set; }
		
        /// <summary>
        /// This and the following Is flags arrive as strings, unlike the bool IsSecured, so callers
        /// compare text rather than test a boolean.
        /// </summary>
        [DataMember(Name = "isaudited")]
        public string IsAudited { get; private set; }
		
        [DataMember(Name = "ischildentity")]
        public string IsChildEntity { get; private set; }
		
        [DataMember(Name = "iscustomentity")]
        public string IsCustomEntity { get; private set; }
		
        [DataMember(Name = "ishidden")]
        public string IsHidden { get; private set; }
		
        [DataMember(Name = "isintersect")]
        public string IsIntersect { get; private set; }
		
        [DataMember(Name = "islookupentity")]
        public string IsLookUpEntity { get; private set; }
		
        [DataMember(Name = "ispkplatformgenerated")]
        public string IsPkPlatformGenerated { get; private set; }
		
        [DataMember(Name = "isvirtual")]
        public string IsVirtual { get; private set; }
		
        /// <summary>
        /// Despite its name this is an integer, not a flag.
        /// </summary>
        [DataMember(Name = "islinkedto")]
        public int IsLinkedTo { get; private set; }
		
        [DataMember(Name = "publishstate")]
        public string PublishedState { get; private set; }
	}
}
