/*
 * Signs in to the service with the URL, user and password from the arguments. It prints every
 * database on the first page of up to 100 and the entity types of the first one listed. It then
 * adds one item of the entity type named in the fourth argument, lists that type's items with
 * their custom attributes, and signs out.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Miletra;
using Miletra.ResponseClasses;

namespace Example
{
    /// <summary>
    /// Arguments: service URL, user, password, entity type, then name=value pairs of the item to add.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Api api = new Api(args[0], args[1], args[2], "Example");
            GetDbListResponse databases = api.GetDbList(1, 100);
            foreach (Database database in databases.Results)
            {
                Console.WriteLine($"Database {database.ID}: {database.DisplayName}");
            }
            // Every later call works on the first database of that page.
            int dbId = databases.Results[0].ID;
            foreach (Entity entity in api.GetEntityList(dbId, "full").Results)
            {
                Console.WriteLine($"Entity type: {entity.Name}");
            }

            NameValueCollection values = new NameValueCollection();
            // Each argument after the entity type is split at its first '=' only, so "note=a=b"
            // gives the name "note" and the value "a=b".
            foreach (string[] pair in args.Skip(4).Select(a => a.Split(new[] { '=' }, 2)))
            {
                values.Add(pair[0], pair[1]);
            }
            AddedEntityItem added = api.AddStackItem(dbId, args[3], values).Results[0];
            Console.WriteLine($"Added {added.Name} ({added.ID})");
            foreach (EntityItem item in api.GetEntityItems(dbId, args[3], "", "full", "", false, 1, 100).Results)
            {
                Console.WriteLine($"{item.ID} {item.Title}: " + string.Join(", ", item.CustomAttributes.Select(a => a.Name + "=" + a.Value)));
            }
            api.Logout();
        }
    }
}
