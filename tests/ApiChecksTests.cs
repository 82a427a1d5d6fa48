/*
 * Checks that Api rejects bad arguments with a MiletraException carrying the expected code and
 * message. The URL points at a loopback port with no listener, so only a check raised before any
 * request can produce the asserted code.
 */
using System;
using System.Collections.Specialized;
using Miletra;
using Xunit;

namespace Tests
{
    public class ApiChecksTests
    {
        // Nothing listens on port 9 of the loopback address: each check must fire before a request.
        private const string Url = "http://127.0.0.1:9";

        /// <summary>
        /// Assert.Throws accepts exactly MiletraException and not a subclass; the message only has
        /// to contain the text.
        /// </summary>
        private static void AssertFails(Action call, int code, string text)
        {
            MiletraException e = Assert.Throws<MiletraException>(call);
            Assert.Equal(code, e.ErrorCode);
            Assert.Contains(text, e.Message);
        }

        [Fact]
        public void ChecksFireBeforeAnyRequest()
        {
            // Built outside AssertFails, so the test also expects that a token alone creates an
            // Api without any request.
            Api api = new Api(Url, "token");
            AssertFails(() => new Api(Url, ""), 1001, "consumerToken cannot be empty");
            AssertFails(() => api.GetDbList(1, 1001), 1000, "max-results");
            AssertFails(() => api.GetEntityItems(1, "invoice", "", "full", "", false, 0, 10), 1000, "start-index");
            AssertFails(() => api.AddStackItem(1, "invoice", new NameValueCollection()), 1000, "stackItemData");
        }
    }
}
