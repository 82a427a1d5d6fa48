/*
 * One added item as returned, with the wire field oid mapped to ID.
 */
using System.Runtime.Serialization;
namespace Miletra.ResponseClasses
{
	[DataContract]
	public class AddedEntityItem
	{
		[DataMember(Name="oid")]
        public int ID {get;private set;}

        [DataMember(Name = "name")]
        public string Name { get; private set; }
	}	
}
