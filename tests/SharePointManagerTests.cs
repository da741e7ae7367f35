/*
 * Runs SharePointManager and the ListWS proxy against a SharePointSite stub served over HTTP from
 * a temporary folder. xUnit builds a new instance for each test. The constructor creates the
 * libraries Shared Documents (with 2026/Q1) and Process Models, the hidden _catalogs folder and
 * the custom list Lists/Tasks, then starts the site on a free port. Dispose stops the site and
 * deletes the folder. Tests check the files on disk, read list items back through the stub, and
 * compare error messages with the library's resource strings.
 */
namespace PrireNor.PM.Common.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Net.Sockets;
    using System.Resources;
    using System.Threading.Tasks;
    using System.Xml;
    using PrireNor.PM.Common.Stubs;
    using Xunit;

    public class SharePointManagerTests : IDisposable
    {
        /// <summary>
        /// A random folder for each instance keeps the tests from sharing files.
        /// </summary>
        private string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private string m_url;
        private SharePointSite m_site;

        public SharePointManagerTests()
        {
            // CreateDirectory also makes Shared Documents and 2026 on the way to Q1.
            Directory.CreateDirectory(Local("Shared Documents/2026/Q1"));
            Directory.CreateDirectory(Local("Process Models"));
            Directory.CreateDirectory(Local("_catalogs"));
            Directory.CreateDirectory(Local("Lists/Tasks"));
            // Binding to port 0 lets the system choose a free port, which is read back and
            // released so the stub can listen on it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            m_url = "http://localhost:" + port + "/";
            // Only modeler/secret passes the stub's Basic check, so Manager("wrong") gets 401
            // answers.
            m_site = new SharePointSite(port, m_folder, "modeler", "secret");
            m_site.Start();
        }

        public void Dispose()
        {
            m_site.Stop();
            Directory.Delete(m_folder, true);
        }

        private string Local(string path)
        {
            return Path.Combine(m_folder, path);
        }

        private SharePointManager Manager(string password)
        {
            return new SharePointManager(m_url, "modeler", password);
        }

        private ListWS ListService()
        {
            ListWS lists = new ListWS();
            // The proxy is built directly, without SharePointManager, so tests can read list items
            // back independently.
            lists.Url = m_url + "_vti_bin/lists.asmx";
            lists.Credentials = new NetworkCredential("modeler", "secret");
            return lists;
        }

        private static string Message(string name)
        {
            // Expected messages come from the library's own resources, so the asserts do not
            // repeat the message text.
            return new ResourceManager("PrireNor.PM.Common.Resources.Messages", typeof(SharePointManager).Assembly).GetString(name);
        }

        [Fact]
        public void UploadStoresTheBytesAndTheProperties()
        {
            Dictionary<string, object> properties = new Dictionary<string, object>();
            properties["Title"] = "Order & delivery";
            // The & checks that the title survives XML escaping on the way to the stub and back.
            Assert.True(Manager("secret").Upload(m_url + "Shared Documents/2026/order.bpmn", new byte[] { 1, 2 }, properties));

            Assert.Equal(new byte[] { 1, 2 }, File.ReadAllBytes(Local("Shared Documents/2026/order.bpmn")));
            // With every argument null, the change token is empty and the stub returns every item
            // of Shared Documents.
            XmlNode changes = ListService().GetListItemChangesSinceToken("Shared Documents", null, null, null, null, null, null, null);
            // FileRef is the unescaped server-relative path, with a space rather than %20.
            XmlNode row = changes.SelectSingleNode("//*[@ows_FileRef='/Shared Documents/2026/order.bpmn']");
            Assert.Equal("Order & delivery", row.Attributes["ows_Title"].Value);
        }

        [Fact]
        public void UploadCreatesMissingFoldersUnlessTurnedOff()
        {
            SharePointManager manager = Manager("secret");
            // Sales and Orders do not exist yet; Upload with a URL creates them.
            Assert.True(manager.Upload(m_url + "Shared Documents/2026/Sales/Orders/order.bpmn", new byte[] { 1 }, null));
            Assert.True(File.Exists(Local("Shared Documents/2026/Sales/Orders/order.bpmn")));

            FileInfoSP file = new FileInfoSP(m_url + "Process Models/Missing/order.bpmn", new byte[] { 1 }, null);
            // With folder creation off, the PUT into the missing folder gets 409 from the stub.
            // Assert.Throws matches the exact type, so Upload must throw System.Exception itself,
            // with the status in its message.
            file.m_ensureFolders = false;
            Assert.Contains("409", Assert.Throws<Exception>(() => manager.Upload(file)).Message);
        }

        [Fact]
        public void GetDocumentLibrariesListsTheVisibleLibraries()
        {
            // The expected names leave out _catalogs, which the stub marks Hidden, and Tasks,
            // which it gives template 100 instead of 101. The second assert shows a wrong password
            // surfaces as the connection message, and the third shows Host adds the default port
            // 443 for https.
            Assert.Equal(new[] { "Process Models", "Shared Documents" }, Manager("secret").GetDocumentLibraries(m_url));
            Assert.Equal(Message("SPManger_ErrorConnection"), Assert.Throws<Exception>(() => Manager("wrong").GetDocumentLibraries(m_url)).Message);
            Assert.Equal("https://localhost:443", new SharePointManager("https://localhost/", "modeler", "secret").Host);
        }

        [Fact]
        public void GetDocumentLibraryTreeListsTheNestedFolders()
        {
            // Folders come back as library-relative paths, parents before children, and the empty
            // Process Models library is listed too.
            Assert.Equal(new[] { "Process Models", "Shared Documents", "Shared Documents/2026", "Shared Documents/2026/Q1" }, Manager("secret").GetDocumentLibraryTree(m_url));
            Assert.Equal(Message("SPManager_ErrorDocumentLibrary"), Assert.Throws<Exception>(() => Manager("wrong").GetDocumentLibraryTree(m_url)).Message);
        }

        [Fact]
        public void CreateFolderAndDeleteFolder()
        {
            SharePointManager manager = Manager("secret");
            Assert.True(manager.CreateFolder(m_url + "Shared Documents/Drafts"));
            Assert.True(Directory.Exists(Local("Shared Documents/Drafts")));
            // Creating the folder a second time makes the stub answer MKCOL with 405, and the
            // message starts with the resource text.
            Assert.StartsWith(Message("WizardDialog_ErrorCreatingFolder"), Assert.Throws<Exception>(() => manager.CreateFolder(m_url + "Shared Documents/Drafts")).Message);

            Assert.True(manager.DeleteFolder(m_url + "Shared Documents/Drafts"));
            Assert.False(Directory.Exists(Local("Shared Documents/Drafts")));
            // Deleting a folder that is already gone gets 404 from the stub and yields false
            // instead of an exception.
            Assert.False(manager.DeleteFolder(m_url + "Shared Documents/Drafts"));
        }

        [Fact]
        public void ValidateWsdlTakesTextFilesAndUrls()
        {
            // The same WSDL is passed inline, as a local path and as a URL. The .txt copy has
            // identical content yet is rejected, so for files the extension decides.
            string wsdl = "<?xml version=\"1.0\"?><definitions xmlns=\"http://schemas.xmlsoap.org/wsdl/\"/>";
            File.WriteAllText(Local("Shared Documents/service.wsdl"), wsdl);
            File.WriteAllText(Local("Shared Documents/service.txt"), wsdl);
            SharePointManager manager = Manager("secret");
            manager.ValidateWsdl(wsdl);
            manager.ValidateWsdl(Local("Shared Documents/service.wsdl"));
            manager.ValidateWsdl(m_url + "Shared Documents/service.wsdl");
            Assert.Throws<WebException>(() => manager.ValidateWsdl("https" + m_url.Substring(4) + "Shared Documents/service.wsdl"));

            Assert.Throws<Exception>(() => manager.ValidateWsdl(Local("Shared Documents/service.txt")));
            Assert.Equal(Message("SPManager_InfIncorrect"), Assert.Throws<Exception>(() => Manager("wrong").ValidateWsdl(m_url + "Shared Documents/service.wsdl")).Message);
        }

        /// <summary>
        /// The timeout ends the test if a Completed event never fires and its task never finishes.
        /// </summary>
        [Fact(Timeout = 60000)]
        public async Task ListServiceAsyncCallsRaiseTheirCompletedEvents()
        {
            // An empty file is enough for the stub to list an item, which gets its ID the first
            // time the stub sees it.
            File.WriteAllText(Local("Shared Documents/order.bpmn"), "");
            ListWS lists = ListService();
            TaskCompletionSource<UpdateListItemsCompletedEventArgs> updated = new TaskCompletionSource<UpdateListItemsCompletedEventArgs>();
            // Each TaskCompletionSource turns one event into an awaitable task; SetResult would
            // throw if the event fired twice.
            lists.UpdateListItemsCompleted += (sender, e) => updated.SetResult(e);
            XmlDocument batch = new XmlDocument();
            // The empty ID field makes the stub look the item up by FileRef.
            batch.LoadXml("<Batch><Method ID='1' Cmd='Update'><Field Name='ID'/><Field Name='FileRef'>/Shared Documents/order.bpmn</Field><Field Name='Title'>Order</Field></Method></Batch>");
            lists.UpdateListItemsAsync("Shared Documents", batch.DocumentElement);
            // Result is the Results element, and its first child is the Result for Method 1:
            // ErrorCode first, then the updated row, from which the item ID is read.
            XmlNode result = (await updated.Task).Result.FirstChild;
            Assert.Equal("0x00000000", result.FirstChild.InnerText);
            string id = result.LastChild.Attributes["ows_ID"].Value;

            TaskCompletionSource<GetListItemChangesSinceTokenCompletedEventArgs> changed = new TaskCompletionSource<GetListItemChangesSinceTokenCompletedEventArgs>();
            lists.GetListItemChangesSinceTokenCompleted += (sender, e) => changed.SetResult(e);
            lists.GetListItemChangesSinceTokenAsync("Shared Documents", null, null, null, null, null, null, null);
            // The ID from the update finds the same row among the changes, carrying the Title just
            // set.
            Assert.Equal("Order", (await changed.Task).Result.SelectSingleNode("//*[@ows_ID='" + id + "']/@ows_Title").Value);

            TaskCompletionSource<GetAttachmentCollectionCompletedEventArgs> attachments = new TaskCompletionSource<GetAttachmentCollectionCompletedEventArgs>();
            lists.GetAttachmentCollectionCompleted += (sender, e) => attachments.SetResult(e);
            lists.GetAttachmentCollectionAsync("Shared Documents", id);
            // The call succeeds only for an existing item, and then the stub returns an empty
            // Attachments element.
            Assert.Equal("Attachments", (await attachments.Task).Result.LocalName);

            TaskCompletionSource<GetListContentTypesCompletedEventArgs> contentTypes = new TaskCompletionSource<GetListContentTypesCompletedEventArgs>();
            lists.GetListContentTypesCompleted += (sender, e) => contentTypes.SetResult(e);
            // 0x0101 is the Document content type, which the stub lists for document libraries.
            lists.GetListContentTypesAsync("Shared Documents", "0x0101");
            Assert.NotNull((await contentTypes.Task).Result.SelectSingleNode("//*[@ID='0x0101']"));
        }
    }
}
