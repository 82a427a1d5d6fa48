/*
 * Entity list result, in which the entities field fills Results alongside the summary.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Miletra.ResponseClasses
{
	[DataContract]
	public class GetEntityListResponse
	{
		[DataMember(Name = "summary")]
		public Summary Summary {get;private set;}
		
		[DataMember(Name="entities")]
		public IList<Entity> Results { get; private set; }
	}
}
