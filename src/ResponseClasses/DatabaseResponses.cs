using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Miletra.ResponseClasses
{
    [DataContract]
    public class Summary
    {
        [DataMember(Name = "listtype")]
        public string ResultType { get; private set; }

        [DataMember(Name = "listitemtype")]
        public string ResultItemType { get; private set; }

        [DataMember(Name = "startindex")]
        public int StartIndex { get; private set; }

        [DataMember(Name = "maxresults")]
        public int MaxResultItems { get; private set; }

        [DataMember(Name = "returned")]
        public int Count { get; private set; }
    }
    [DataContract]
    public class GetDbListResponse
    {
        [DataMember(Name = "summary")]
        public Summary Summary { get; private set; }

        [DataMember(Name = "databases")]
        public IList<Database> Results { get; private set; }
    }

    [DataContract]
    public class DatabaseType
    {
        [DataMember(Name = "id")]
        public int ID { get; private set; }

        [DataMember(Name = "name")]
        public string Name { get; private set; }
    }

    [DataContract]
    public class Database
    {
        [DataMember(Name = "oid")]
        public int ID { get; private set; }

        [DataMember(Name = "name")]
        public string Name { get; private set; }

        [DataMember(Name = "displayname")]
        public string DisplayName { get; private set; }

        [DataMember(Name = "type")]
        public DatabaseType Type { get; private set; }
    }
}
