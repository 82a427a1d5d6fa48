/*
 * Result of adding entity items: a summary plus one entry per added item, each giving its id and
 * name.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace Miletra.ResponseClasses
{
    [DataContract]
    public class AddEntityItemResponse
    {
        [DataMember(Name = "summary")]
        public Summary Summary { get; private set; }

        [DataMember(Name = "results")]
        public IList<AddedEntityItem> Results { get; private set; }
    }
}
