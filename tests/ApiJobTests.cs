using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Miletra;
using Miletra.ResponseClasses;
using Stubs.Server;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Starts the stand-in service of stubs/Server once, on a free loopback port, for all job tests.
    /// </summary>
    public class StandInService : IDisposable
    {
        public readonly string Url;
        private readonly StandInServer _server;

        public StandInService()
        {
            // Binding to port 0 lets the system choose a free port. The probe is then stopped so
            // that the server can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();
            _server = new StandInServer(Url, Path.Combine(AppContext.BaseDirectory, "stand-in-settings.json"));
            _server.Start();
        }

        public void Dispose()
        {
            _server.Stop();
        }
    }

    /// <summary>
    /// xUnit builds one StandInService for every test in this class and passes it to each test
    /// instance's constructor. It calls Dispose, which stops the server, after the last test.
    /// </summary>
    public class ApiJobTests : IClassFixture<StandInService>
    {
        private readonly string _url;

        public ApiJobTests(StandInService service)
        {
            _url = service.Url;
        }

        private Api SignIn()
        {
            return new Api(_url, "tester", "secret", "Tests");
        }

        private static void AssertCode(int code, Action call)
        {
            // Passes only for exactly MiletraException and compares just its ErrorCode. Service
            // replies such as 401 and 404 are expected to surface as that code.
            Assert.Equal(code, Assert.Throws<MiletraException>(call).ErrorCode);
        }

        private static string Value(EntityItem item, string name)
        {
            // Single throws unless exactly one custom attribute has this name, so a missing or
            // repeated attribute fails the test.
            return item.CustomAttributes.Single(a => a.Name == name).Value;
        }

        private static NameValueCollection Invoice(string number, string customer, string amount)
        {
            return new NameValueCollection { { "number", number }, { "customer", customer }, { "amount", amount } };
        }

        [Fact]
        public void SignIn_GetsTokenAndRefusesWrongPassword()
        {
            Assert.False(string.IsNullOrEmpty(SignIn().ConsumerToken));
            AssertCode(401, () => new Api(_url, "tester", "wrong", "Tests"));
        }

        [Fact]
        public void ConnectWithToken_ListsDatabases()
        {
            Api api = new Api(_url, SignIn().ConsumerToken);
            // A second Api built from the first one's token must work without signing in again,
            // and the databases come back in settings order.
            Assert.Equal(new[] { "sales", "archive" }, api.GetDbList(1, 10).Results.Select(d => d.Name));
        }

        [Fact]
        public void SignOut_EndsTheSession()
        {
            Api api = SignIn();
            string token = api.ConsumerToken;
            api.Logout();
            // After Logout, the same Api refuses calls itself with code 2000. A new Api that
            // reuses the old token reaches the server and gets 401, which shows the server dropped
            // the token.
            AssertCode(2000, () => api.GetDbList(1, 10));
            AssertCode(401, () => new Api(_url, token).GetDbList(1, 10));
        }

        [Fact]
        public void GetDbList_ReturnsTheAskedPage()
        {
            GetDbListResponse page = SignIn().GetDbList(2, 1);
            // Page 2 with a page size of 1 holds only the second database, ID 2.
            Assert.Equal(2, Assert.Single(page.Results).ID);
            Assert.Equal("Archive", page.Results[0].DisplayName);
        }

        [Fact]
        public void GetEntityList_ListsCustomTypesOfADatabase()
        {
            Api api = SignIn();
            Assert.Equal("invoice", Assert.Single(api.GetEntityList(1, "full").Results).Name);
            AssertCode(404, () => api.GetEntityList(9, "full"));
        }

        [Fact]
        public void AddedItems_AreQueriedFilteredSortedAndPaged()
        {
            Api api = SignIn();
            // No other test adds to database 2, so the full listing below holds exactly these
            // three items, in the order they were added when no sort is given.
            api.AddStackItem(2, "invoice", Invoice("5", "acme", "10.50"));
            api.AddStackItem(2, "invoice", Invoice("12", "bolt", "3.20"));
            api.AddStackItem(2, "invoice", Invoice("7", "acme", "99.00"));

            GetEntityItemsResponse all = api.GetEntityItems(2, "invoice", "", "full", "", false, 1, 100);
            Assert.Equal(new[] { "10.50", "3.20", "99.00" }, all.Results.Select(i => Value(i, "amount")));
            Assert.Equal("Currency", all.Results[0].CustomAttributes.Single(a => a.Name == "amount").BaseType);
            // The filter customer=acme keeps invoices 5 and 7, and a descending sort by number
            // puts 7 first.
            GetEntityItemsResponse acme = api.GetEntityItems(2, "invoice", "customer=acme", "full", "number", true, 1, 100);
            Assert.Equal(new[] { "7", "5" }, acme.Results.Select(i => Value(i, "number")));
            // Numbers sort as numbers here: 5, 12 and 7 order as 5, 7, 12, so page 2 of size 1 is
            // "7". A text sort would give "12", "5", "7" and return "5".
            GetEntityItemsResponse second = api.GetEntityItems(2, "invoice", "", "full", "number", false, 2, 1);
            Assert.Equal("7", Value(Assert.Single(second.Results), "number"));
        }

        [Fact]
        public void UpdatedItem_ReadsBackItsNewValue()
        {
            Api api = SignIn();
            int id = api.AddStackItem(1, "invoice", Invoice("100", "acme", "1.00")).Results[0].ID;
            api.UpdateStackItem(1, "invoice", id, new NameValueCollection { { "amount", "2.50" } });
            // Invoice number 100 is unique to this test, so the filter finds only this item even
            // though database 1 is shared.
            EntityItem item = Assert.Single(api.GetEntityItems(1, "invoice", "number=100", "full", "", false, 1, 10).Results);
            Assert.Equal("2.50", Value(item, "amount"));
        }

        [Fact]
        public void DeletedItem_IsGone()
        {
            Api api = SignIn();
            int id = api.AddStackItem(1, "invoice", Invoice("200", "acme", "1.00")).Results[0].ID;
            api.DeleteStackItem(1, "invoice", id);
            Assert.Empty(api.GetEntityItems(1, "invoice", "number=200", "full", "", false, 1, 10).Results);
            AssertCode(404, () => api.DeleteStackItem(1, "invoice", id));
            // An attribute the invoice type does not declare is expected to make the add fail with
            // 400.
            AssertCode(400, () => api.AddStackItem(1, "invoice", new NameValueCollection { { "colour", "red" } }));
        }

        [Fact]
        public void Document_IsUploadedDownloadedAndDeleted()
        {
            Api api = SignIn();
            // The random name keeps the file distinct, and the download is expected to keep the
            // uploaded name.
            string name = Guid.NewGuid().ToString("N") + ".bin";
            string source = Path.Combine(Directory.CreateTempSubdirectory().FullName, name);
            byte[] bytes = { 1, 2, 3, 0, 255 };
            File.WriteAllBytes(source, bytes);

            int id = api.AddDocument(1, source).Results[0].ID;
            // DownloadDocument returns a local file path, which is checked by its file name and
            // its bytes, including 0 and 255.
            string downloaded = api.DownloadDocument(1, id);
            Assert.Equal(name, Path.GetFileName(downloaded));
            Assert.Equal(bytes, File.ReadAllBytes(downloaded));
            api.DeleteDocument(1, id);
            AssertCode(404, () => api.DownloadDocument(1, id));
            File.Delete(downloaded);
        }
    }
}
