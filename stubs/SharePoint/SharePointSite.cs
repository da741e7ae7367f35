// A stand-in for a SharePoint site, for the tests and the example of PrireNor.PM.Common: one root
// site served from a folder over WebDAV, with the lists.asmx and sitedata.asmx calls the library
// makes, behind Basic authentication for one user.
namespace PrireNor.PM.Common.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Security;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using System.Xml;

    public class SharePointSite
    {
        #region Properties
        private const string SoapNamespace = "http://schemas.microsoft.com/sharepoint/soap/";
        private HttpListener m_listener = new HttpListener();
        private string m_folder;
        private string m_authorization;
        private Dictionary<string, Item> m_items = new Dictionary<string, Item>(StringComparer.OrdinalIgnoreCase);
        private int m_lastChange;

        private class Item
        {
            public int m_id;
            public string m_path;
            public int m_change;
            public Dictionary<string, string> m_fields = new Dictionary<string, string>();
        }
        #endregion

        #region Constructor
        public SharePointSite(int port, string folder, string user, string password)
        {
            m_folder = Path.GetFullPath(folder);
            m_authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(user + ":" + password));
            m_listener.Prefixes.Add("http://localhost:" + port + "/");
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// ARGS = port, folder, user name, password
        /// </summary>
        public static void Main(string[] args)
        {
            new SharePointSite(int.Parse(args[0]), args[1], args[2], args[3]).Start();
            Console.WriteLine("Serving " + args[1] + " at http://localhost:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            m_listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            m_listener.Close();
        }
        #endregion

        #region Private Methods
        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = m_listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Handle(context.Request, context.Response);
                }
                catch (Exception)
                {
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private void Handle(HttpListenerRequest request, HttpListenerResponse response)
        {
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            if (request.Headers["Authorization"] != m_authorization)
            {
                response.StatusCode = 401;
                response.AddHeader("WWW-Authenticate", "Basic realm=\"SharePoint\"");
                return;
            }
            string path = Uri.UnescapeDataString(request.Url.AbsolutePath).TrimEnd('/');
            string local = Path.Combine(m_folder, path.Trim('/'));
            bool exists = File.Exists(local) || Directory.Exists(local);
            bool parentExists = Directory.Exists(Path.GetDirectoryName(local));
            byte[] content = new byte[0];
            if (path.StartsWith("/_vti_bin/", StringComparison.OrdinalIgnoreCase))
            {
                content = Soap(request.Headers["SOAPAction"], path.ToLowerInvariant(), body.ToArray(), response);
            }
            else if (request.HttpMethod == "GET")
            {
                response.StatusCode = File.Exists(local) ? 200 : 404;
                content = File.Exists(local) ? File.ReadAllBytes(local) : content;
            }
            else if (request.HttpMethod == "PUT")
            {
                response.StatusCode = parentExists ? 201 : 409;
                if (parentExists)
                {
                    File.WriteAllBytes(local, body.ToArray());
                    GetItem(path).m_change = ++m_lastChange;
                }
            }
            else if (request.HttpMethod == "MKCOL")
            {
                response.StatusCode = exists ? 405 : parentExists ? 201 : 409;
                if (!exists && parentExists)
                {
                    Directory.CreateDirectory(local);
                }
            }
            else if (request.HttpMethod == "DELETE")
            {
                response.StatusCode = exists ? 204 : 404;
                if (Directory.Exists(local))
                {
                    Directory.Delete(local, true);
                }
                File.Delete(local);
            }
            else
            {
                response.StatusCode = 405;
            }
            response.OutputStream.Write(content, 0, content.Length);
        }

        private Item GetItem(string serverPath)
        {
            Item item;
            if (!m_items.TryGetValue(serverPath, out item))
            {
                item = new Item();
                item.m_id = m_items.Count + 1;
                item.m_path = serverPath;
                m_items[serverPath] = item;
            }
            return item;
        }

        private byte[] Soap(string soapAction, string service, byte[] body, HttpListenerResponse response)
        {
            string operation = soapAction.Trim('"').Substring(soapAction.Trim('"').LastIndexOf('/') + 1);
            XmlDocument request = new XmlDocument();
            request.LoadXml(Encoding.UTF8.GetString(body));
            XmlNode call = request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
            string content;
            try
            {
                if (service == "/_vti_bin/sitedata.asmx" && operation == "EnumerateFolder")
                {
                    content = EnumerateFolder(Parameter(call, "strFolderUrl"));
                }
                else if (service == "/_vti_bin/lists.asmx")
                {
                    content = "<" + operation + "Result>" + ListsOperation(operation, call) + "</" + operation + "Result>";
                }
                else
                {
                    throw new InvalidOperationException("Unknown operation " + operation + " of " + service);
                }
                content = "<" + operation + "Response xmlns='" + SoapNamespace + "'>" + content + "</" + operation + "Response>";
            }
            catch (Exception ex)
            {
                response.StatusCode = 500;
                content = "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>" + SecurityElement.Escape(ex.Message) + "</faultstring></soap:Fault>";
            }
            response.ContentType = "text/xml; charset=utf-8";
            return new UTF8Encoding(false).GetBytes("<?xml version='1.0' encoding='utf-8'?><soap:Envelope xmlns:soap='http://schemas.xmlsoap.org/soap/envelope/'><soap:Body>" + content + "</soap:Body></soap:Envelope>");
        }

        private static string Parameter(XmlNode call, string name)
        {
            XmlElement parameter = call[name, SoapNamespace];
            return parameter == null ? null : parameter.InnerText;
        }

        /// <summary>
        /// Each top-level folder is a document library, each folder of the top-level Lists folder a custom list
        /// </summary>
        private string ListsOperation(string operation, XmlNode call)
        {
            List<string> folders = new List<string>();
            foreach (string folder in Directory.GetDirectories(m_folder))
            {
                folders.AddRange(Path.GetFileName(folder) == "Lists" ? Directory.GetDirectories(folder) : new string[] { folder });
            }
            folders.Sort(delegate(string a, string b) { return string.CompareOrdinal(Path.GetFileName(a), Path.GetFileName(b)); });
            string listName = Parameter(call, "listName");
            string found = null;
            StringBuilder result = new StringBuilder();
            foreach (string folder in folders)
            {
                string rootFolder = folder.Substring(m_folder.Length).Replace(Path.DirectorySeparatorChar, '/');
                string title = Path.GetFileName(folder);
                string id = "{" + new Guid(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(rootFolder))).ToString().ToUpperInvariant() + "}";
                // The stub derives each list ID from an MD5 hash of the root folder and marks a
                // list Hidden when its title starts with an underscore. In SharePoint, list IDs
                // are GUIDs assigned when a list is created, and Hidden is a stored property of
                // the list.
                result.AppendFormat("<List ID='{0}' Title='{1}' ServerTemplate='{2}' Hidden='{3}' Version='1' RootFolder='{4}'/>", id, SecurityElement.Escape(title), rootFolder.StartsWith("/Lists/") ? 100 : 101, title.StartsWith("_") ? "True" : "False", SecurityElement.Escape(rootFolder));
                if (title == listName || string.Equals(id, listName, StringComparison.OrdinalIgnoreCase))
                {
                    found = rootFolder;
                }
            }
            if (operation == "GetListCollection")
            {
                return "<Lists>" + result + "</Lists>";
            }
            if (found == null)
            {
                throw new InvalidOperationException("List does not exist: " + listName);
            }
            result.Length = 0;
            List<Item> items = new List<Item>();
            foreach (string file in Directory.GetFiles(m_folder + found, "*", SearchOption.AllDirectories))
            {
                items.Add(GetItem(file.Substring(m_folder.Length).Replace(Path.DirectorySeparatorChar, '/')));
            }
            switch (operation)
            {
                case "UpdateListItems":
                    foreach (XmlElement method in call["updates", SoapNamespace].GetElementsByTagName("Method"))
                    {
                        // Only Update commands are applied, and other commands get no Result
                        // element, whereas SharePoint's UpdateListItems also carries out New and
                        // Delete.
                        if (method.GetAttribute("Cmd") != "Update")
                        {
                            continue;
                        }
                        Dictionary<string, string> fields = new Dictionary<string, string>();
                        foreach (XmlElement field in method.GetElementsByTagName("Field"))
                        {
                            fields[field.GetAttribute("Name")] = field.InnerText;
                        }
                        string id, fileRef;
                        fields.TryGetValue("ID", out id);
                        fields.TryGetValue("FileRef", out fileRef);
                        fields.Remove("ID");
                        fields.Remove("FileRef");
                        Item item = FindItem(items, id, fileRef);
                        result.AppendFormat("<Result ID='{0},Update'>", method.GetAttribute("ID"));
                        if (item == null)
                        {
                            result.Append("<ErrorCode>0x81020016</ErrorCode><ErrorText>Item does not exist.</ErrorText></Result>");
                            continue;
                        }
                        foreach (KeyValuePair<string, string> field in fields)
                        {
                            item.m_fields[field.Key] = field.Value;
                        }
                        item.m_change = ++m_lastChange;
                        result.Append("<ErrorCode>0x00000000</ErrorCode>").Append(Row(item)).Append("</Result>");
                    }
                    return "<Results>" + result + "</Results>";
                case "GetListItemChangesSinceToken":
                    string changeToken = Parameter(call, "changeToken");
                    foreach (Item item in items)
                    {
                        // Change tokens here are the decimal value of one counter shared by all
                        // lists, and an item counts as changed when its counter is higher.
                        // SharePoint change tokens are composite strings that int.Parse would
                        // reject.
                        if (string.IsNullOrEmpty(changeToken) || item.m_change > int.Parse(changeToken))
                        {
                            result.Append(Row(item));
                        }
                    }
                    return "<listitems xmlns:rs='urn:schemas-microsoft-com:rowset'><Changes LastChangeToken='" + m_lastChange + "'/><rs:data>" + result + "</rs:data></listitems>";
                case "GetAttachmentCollection":
                    if (FindItem(items, Parameter(call, "listItemID"), null) == null)
                    {
                        throw new InvalidOperationException("Item does not exist.");
                    }
                    // The stub always returns an empty collection, while SharePoint returns the
                    // URL of each attachment of the item.
                    return "<Attachments/>";
                case "GetListContentTypes":
                    return (!found.StartsWith("/Lists/") ? "<ContentTypes><ContentType Name='Document' ID='0x0101'/>" : "<ContentTypes><ContentType Name='Item' ID='0x01'/>") + "<ContentType Name='Folder' ID='0x0120'/></ContentTypes>";
                default:
                    throw new InvalidOperationException("Unknown operation " + operation);
            }
        }

        /// <summary>
        /// The item by its ID or, when that is empty, by its FileRef, a full URL or a server-relative path
        /// </summary>
        private static Item FindItem(List<Item> items, string id, string fileRef)
        {
            Uri uri;
            string path = Uri.TryCreate(fileRef ?? "", UriKind.Absolute, out uri) ? Uri.UnescapeDataString(uri.AbsolutePath) : fileRef;
            foreach (Item item in items)
            {
                if (string.IsNullOrEmpty(id) ? string.Equals(item.m_path, path, StringComparison.OrdinalIgnoreCase) : item.m_id.ToString() == id)
                {
                    return item;
                }
            }
            return null;
        }

        private static string Row(Item item)
        {
            StringBuilder row = new StringBuilder("<z:row xmlns:z='#RowsetSchema' ows_ID='" + item.m_id + "' ows_FileRef='" + SecurityElement.Escape(item.m_path) + "'");
            foreach (KeyValuePair<string, string> field in item.m_fields)
            {
                row.AppendFormat(" ows_{0}='{1}'", field.Key, SecurityElement.Escape(field.Value));
            }
            return row.Append("/>").ToString();
        }

        private string EnumerateFolder(string folderUrl)
        {
            StringBuilder urls = new StringBuilder();
            foreach (string entry in Directory.GetFileSystemEntries(Path.Combine(m_folder, folderUrl)))
            {
                urls.AppendFormat("<_sFPUrl><Url>{0}/{1}</Url><IsFolder>{2}</IsFolder></_sFPUrl>", SecurityElement.Escape(folderUrl.TrimEnd('/')), SecurityElement.Escape(Path.GetFileName(entry)), Directory.Exists(entry) ? "true" : "false");
            }
            return "<EnumerateFolderResult>0</EnumerateFolderResult><vUrls>" + urls + "</vUrls>";
        }
        #endregion
    }
}
