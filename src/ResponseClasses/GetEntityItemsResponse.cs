/*
 * Result of fetching entity items: a summary and the item list read from the results field.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Miletra.ResponseClasses
{
    [DataContract]
    public class GetEntityItemsResponse
    {
        [DataMember(Name = "summary")]
        public Summary Summary { get; private set; }

        [DataMember(Name = "results")]
        public IList<EntityItem> Results { get; private set; }
    }
}
