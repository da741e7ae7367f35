namespace PrireNor.PM.Common {
    using System;
    using System.Diagnostics;
    using System.Web.Services;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System.Xml;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ListsSoap", Namespace="http://schemas.microsoft.com/sharepoint/soap/")]
    public partial class ListWS : System.Web.Services.Protocols.SoapHttpClientProtocol
    {

        private System.Threading.SendOrPostCallback GetListItemChangesSinceTokenOperationCompleted;

        private System.Threading.SendOrPostCallback UpdateListItemsOperationCompleted;

        private System.Threading.SendOrPostCallback GetAttachmentCollectionOperationCompleted;

        private System.Threading.SendOrPostCallback GetListContentTypesOperationCompleted;

        public ListWS()
        {
        }

        public event GetListItemChangesSinceTokenCompletedEventHandler GetListItemChangesSinceTokenCompleted;

        public event UpdateListItemsCompletedEventHandler UpdateListItemsCompleted;

        public event GetAttachmentCollectionCompletedEventHandler GetAttachmentCollectionCompleted;

        public event GetListContentTypesCompletedEventHandler GetListContentTypesCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sharepoint/soap/GetListCollection", RequestNamespace="http://schemas.microsoft.com/sharepoint/soap/", ResponseNamespace="http://schemas.microsoft.com/sharepoint/soap/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetListCollection()
        {
            object[] results = this.Invoke("GetListCollection", new object[0]);
            return ((System.Xml.XmlNode)(results[0]));
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sharepoint/soap/GetListItemChangesSinceToken", RequestNamespace="http://schemas.microsoft.com/sharepoint/soap/", ResponseNamespace="http://schemas.microsoft.com/sharepoint/soap/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetListItemChangesSinceToken(string listName, string viewName, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, string rowLimit, System.Xml.XmlNode queryOptions, string changeToken, System.Xml.XmlNode contains)
        {
            object[] results = this.Invoke("GetListItemChangesSinceToken", new object[] {listName, viewName, query, viewFields, rowLimit, queryOptions, changeToken, contains});
            return ((System.Xml.XmlNode)(results[0]));
        }

        public void GetListItemChangesSinceTokenAsync(string listName, string viewName, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, string rowLimit, System.Xml.XmlNode queryOptions, string changeToken, System.Xml.XmlNode contains)
        {
            this.GetListItemChangesSinceTokenAsync(listName, viewName, query, viewFields, rowLimit, queryOptions, changeToken, contains, null);
        }

        public void GetListItemChangesSinceTokenAsync(string listName, string viewName, System.Xml.XmlNode query, System.Xml.XmlNode viewFields, string rowLimit, System.Xml.XmlNode queryOptions, string changeToken, System.Xml.XmlNode contains, object userState)
        {
            if ((this.GetListItemChangesSinceTokenOperationCompleted == null))
            {
                this.GetListItemChangesSinceTokenOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetListItemChangesSinceTokenOperationCompleted);
            }
            this.InvokeAsync("GetListItemChangesSinceToken", new object[] {listName, viewName, query, viewFields, rowLimit, queryOptions, changeToken, contains}, this.GetListItemChangesSinceTokenOperationCompleted, userState);
        }

        private void OnGetListItemChangesSinceTokenOperationCompleted(object arg)
        {
            if ((this.GetListItemChangesSinceTokenCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetListItemChangesSinceTokenCompleted(this, new GetListItemChangesSinceTokenCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sharepoint/soap/UpdateListItems", RequestNamespace="http://schemas.microsoft.com/sharepoint/soap/", ResponseNamespace="http://schemas.microsoft.com/sharepoint/soap/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode UpdateListItems(string listName, System.Xml.XmlNode updates)
        {
            object[] results = this.Invoke("UpdateListItems", new object[] {listName, updates});
            return ((System.Xml.XmlNode)(results[0]));
        }

        public void UpdateListItemsAsync(string listName, System.Xml.XmlNode updates)
        {
            this.UpdateListItemsAsync(listName, updates, null);
        }

        public void UpdateListItemsAsync(string listName, System.Xml.XmlNode updates, object userState)
        {
            if ((this.UpdateListItemsOperationCompleted == null))
            {
                this.UpdateListItemsOperationCompleted = new System.Threading.SendOrPostCallback(this.OnUpdateListItemsOperationCompleted);
            }
            this.InvokeAsync("UpdateListItems", new object[] {listName, updates}, this.UpdateListItemsOperationCompleted, userState);
        }

        private void OnUpdateListItemsOperationCompleted(object arg)
        {
            if ((this.UpdateListItemsCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.UpdateListItemsCompleted(this, new UpdateListItemsCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sharepoint/soap/GetAttachmentCollection", RequestNamespace="http://schemas.microsoft.com/sharepoint/soap/", ResponseNamespace="http://schemas.microsoft.com/sharepoint/soap/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetAttachmentCollection(string listName, string listItemID)
        {
            object[] results = this.Invoke("GetAttachmentCollection", new object[] {listName, listItemID});
            return ((System.Xml.XmlNode)(results[0]));
        }

        public void GetAttachmentCollectionAsync(string listName, string listItemID)
        {
            this.GetAttachmentCollectionAsync(listName, listItemID, null);
        }

        public void GetAttachmentCollectionAsync(string listName, string listItemID, object userState)
        {
            if ((this.GetAttachmentCollectionOperationCompleted == null))
            {
                this.GetAttachmentCollectionOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAttachmentCollectionOperationCompleted);
            }
            this.InvokeAsync("GetAttachmentCollection", new object[] {listName, listItemID}, this.GetAttachmentCollectionOperationCompleted, userState);
        }

        private void OnGetAttachmentCollectionOperationCompleted(object arg)
        {
            if ((this.GetAttachmentCollectionCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetAttachmentCollectionCompleted(this, new GetAttachmentCollectionCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/sharepoint/soap/GetListContentTypes", RequestNamespace="http://schemas.microsoft.com/sharepoint/soap/", ResponseNamespace="http://schemas.microsoft.com/sharepoint/soap/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.Xml.XmlNode GetListContentTypes(string listName, string contentTypeId)
        {
            object[] results = this.Invoke("GetListContentTypes", new object[] {listName, contentTypeId});
            return ((System.Xml.XmlNode)(results[0]));
        }

        public void GetListContentTypesAsync(string listName, string contentTypeId)
        {
            this.GetListContentTypesAsync(listName, contentTypeId, null);
        }

        public void GetListContentTypesAsync(string listName, string contentTypeId, object userState)
        {
            if ((this.GetListContentTypesOperationCompleted == null))
            {
                this.GetListContentTypesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetListContentTypesOperationCompleted);
            }
            this.InvokeAsync("GetListContentTypes", new object[] {listName, contentTypeId}, this.GetListContentTypesOperationCompleted, userState);
        }

        private void OnGetListContentTypesOperationCompleted(object arg)
        {
            if ((this.GetListContentTypesCompleted != null))
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetListContentTypesCompleted(this, new GetListContentTypesCompletedEventArgs(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void GetListItemChangesSinceTokenCompletedEventHandler(object sender, GetListItemChangesSinceTokenCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetListItemChangesSinceTokenCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        
        private object[] results;
        
        internal GetListItemChangesSinceTokenCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        
        public System.Xml.XmlNode Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void UpdateListItemsCompletedEventHandler(object sender, UpdateListItemsCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class UpdateListItemsCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        
        private object[] results;
        
        internal UpdateListItemsCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        
        public System.Xml.XmlNode Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void GetAttachmentCollectionCompletedEventHandler(object sender, GetAttachmentCollectionCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetAttachmentCollectionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        
        private object[] results;
        
        internal GetAttachmentCollectionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        
        public System.Xml.XmlNode Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    public delegate void GetListContentTypesCompletedEventHandler(object sender, GetListContentTypesCompletedEventArgs e);

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "2.0.50727.3053")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class GetListContentTypesCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        
        private object[] results;
        
        internal GetListContentTypesCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState)
        {
            this.results = results;
        }
        
        public System.Xml.XmlNode Result
        {
            get
            {
                this.RaiseExceptionIfNecessary();
                return ((System.Xml.XmlNode)(this.results[0]));
            }
        }
    }
}

namespace PrireNor.PM.Common
{
    using System.Net;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Xml;
    using System.Text;
    using System.Web;

    public class SharePointManager
    {
        #region Properties
        private ListWS m_listService;
        private ICredentials m_credentials;
        private ListInfoCollection m_lists;
        private string sWsdlSource;
        private string host;

        public string Host
        {
            get { return host; }
            set { host = value; }
        }
        #endregion

        #region Constructor
        public SharePointManager(string url, string user, string password)
        {
            m_credentials = new NetworkCredential(user, password);
            m_listService = new ListWS();
            m_listService.Credentials = m_credentials;
            m_lists = new ListInfoCollection(m_listService);
            WebRequest request = WebRequest.Create(url);
            request.Credentials = m_credentials;

            host = request.RequestUri.Scheme + "://" + request.RequestUri.Host;

            if (request.RequestUri.Port > 0)
            {
                host += ":" + request.RequestUri.Port;
            }
        }
        #endregion

        #region Public Methods
        public bool Upload(string destinationUrl, byte[] bytes, Dictionary<string, object> properties)
        {
            return this.Upload(new FileInfoSP(destinationUrl, bytes, properties));
        }

        /// <summary>
        /// Upload a file to sharepoint document library
        /// </summary>
        public bool Upload(FileInfoSP fileInfo)
        {
            if (fileInfo.HasProperties)
            {
                fileInfo.m_listInfo = this.m_lists.Find(fileInfo);
            }
            bool uploaded = this.TryToUpload(fileInfo);
            if (!uploaded && fileInfo.m_ensureFolders)
            {
                //try to ensure folders
                string url = fileInfo.URI.AbsoluteUri.Replace(fileInfo.URI.AbsolutePath, "");
                for (int i = 0; i < fileInfo.URI.Segments.Length - 1; i++)
                {
                    url = url + fileInfo.URI.Segments[i];
                    if (i > 1)
                    {
                        try
                        {
                            this.CreateFolder(url);
                        }
                        catch (Exception)
                        {
                            //it may exist already
                        }
                    }
                }
                uploaded = this.TryToUpload(fileInfo);
            }
            return uploaded;
        }

        /// <summary>
        /// Validate wsdl
        /// </summary>
        public void ValidateWsdl(string source)
        {
            try
            {
                if (source.StartsWith("<?xml version"))
                {
                    sWsdlSource = source;
                }
                else
                    if (source.StartsWith("http://") || source.StartsWith("https://"))
                    {
                        //source is URL, then load resource in text-format
                        sWsdlSource = this.GetWsdlFromUrl(source);
                    }
                    else
                    {
                        sWsdlSource = this.GetWsdlFromFile(source);
                    }
            }
            catch (WebException wex)
            {
                if (wex.Message.Contains("401") || wex.Message.Contains("407") || wex.Message.Contains("unauthorized") || wex.Message.Contains("authentication"))
                {
                    throw new Exception(Resources.Messages.SPManager_InfIncorrect);
                }
                else
                    throw wex;
            }
        }

        /// <summary>
        /// Get document librarys from sharepoint service
        /// </summary>
        public List<string> GetDocumentLibraries(string url)
        {
            try
            {
                ListWS objListWSDL = new ListWS();
                objListWSDL.PreAuthenticate = true;
                objListWSDL.Credentials = m_credentials;

                //Put the url of the initial SharePoint site
                objListWSDL.Url = host + "/_vti_bin/lists.asmx";
                List<string> libraries = new List<string>();
                XmlNode lists = objListWSDL.GetListCollection();
                foreach (XmlNode child in lists.ChildNodes)
                {
                    //Get Document Library with ServerTemplate= 101
                    if (Convert.ToInt32(child.Attributes["ServerTemplate"].Value) == 101)
                    {
                        //Get Document Library Not Visible
                        bool hidden = child.Attributes["Hidden"].Value != "False";
                        if (!hidden)
                        {
                            libraries.Add(child.Attributes["Title"].Value);
                        }
                    }
                }
                return libraries;
            }
            catch (Exception)
            {
                throw new Exception(Resources.Messages.SPManger_ErrorConnection);
            }
        }

        /// <summary>
        /// Get tree of document librarys
        /// </summary>
        public List<string> GetDocumentLibraryTree(string url)
        {
            List<string> destination = new List<string>();
            try
            {
                #region Connections
                ListWS objListWSDL = new ListWS();
                objListWSDL.PreAuthenticate = true;
                objListWSDL.Credentials = m_credentials;
                //Put the url of the initial SharePoint site
                objListWSDL.Url = host + "/_vti_bin/lists.asmx";

                SiteWS objSiteDt = new SiteWS();
                objSiteDt.PreAuthenticate = true;
                objSiteDt.Credentials = m_credentials;
                //Put the url of the initial SharePoint site
                objSiteDt.Url = host + "/_vti_bin/sitedata.asmx";
                #endregion

                ListInfoCollection allLibraries = new ListInfoCollection(objListWSDL);

                //get all document library
                List<string> documentLibraries = GetDocumentLibraries(host);

                foreach (KeyValuePair<string, ListInfoSP> item in allLibraries.Lists)
                {
                    ListInfoSP list = item.Value;
                    foreach (string docLibrary in documentLibraries)
                    {
                        if (list.m_rootFolder == "/" + docLibrary + "/")
                        {
                            List<string> tree = new List<string>();
                            tree.Add(docLibrary);
                            tree = GetTree(tree, docLibrary, objSiteDt);

                            if (tree.Count > 0)
                            {
                                foreach (string path in tree)
                                {
                                    destination.Add(path);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw new Exception(Resources.Messages.SPManager_ErrorDocumentLibrary);
            }

            return destination;
        }

        /// <summary>
        /// Create a folder in document library
        /// </summary>
        public bool CreateFolder(string folderURL)
        {
            bool result;
            try
            {
                WebRequest request = HttpWebRequest.Create(folderURL);
                request.Credentials = this.m_credentials;
                request.Method = "MKCOL";
                WebResponse response = request.GetResponse();
                response.Close();
                result = true;
            }
            catch (WebException ex)
            {
                throw new Exception(Resources.Messages.WizardDialog_ErrorCreatingFolder + ": \r\n" + ex.Message);
            }
            return result;

        }

        /// <summary>
        /// Delete a folder in a document library
        /// </summary>
        public bool DeleteFolder(string folderURL)
        {
            bool result;
            try
            {
                WebRequest request = HttpWebRequest.Create(folderURL);
                request.Credentials = this.m_credentials;
                request.Method = "DELETE";
                WebResponse response = request.GetResponse();
                response.Close();
                result = true;
            }
            catch (WebException)
            {
                result = false;
            }
            return result;

        }
        #endregion
        #region Private Methods
        private static string GetStringVector(string[] strings)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string str in strings)
            {
                sb.Append(str);
                sb.Append(";");
            }
            return sb.ToString().TrimEnd(';');
        }

        private bool TryToUpload(FileInfoSP fileInfo)
        {
            bool uploaded;
            try
            {
                WebRequest request = HttpWebRequest.Create(fileInfo.m_URL);
                request.Credentials = m_credentials;
                request.Method = "PUT";
                byte[] buffer = new byte[1024];

                using (Stream requestStream = request.GetRequestStream())
                {
                    using (MemoryStream ms = new MemoryStream(fileInfo.m_bytes))
                    {
                        int bytes_read = ms.Read(buffer, 0, buffer.Length);
                        while (bytes_read > 0)
                        {
                            requestStream.Write(buffer, 0, bytes_read);
                            bytes_read = ms.Read(buffer, 0, buffer.Length);
                        }
                    }
                }

                WebResponse response = request.GetResponse();
                response.Close();

                if (fileInfo.HasProperties)
                {
                    // set the properties
                    StringBuilder sbCommands = new StringBuilder();
                    sbCommands.Append("<Method ID='1' Cmd='Update'><Field Name='ID'/>");
                    sbCommands.AppendFormat("<Field Name='FileRef'>{0}</Field>", System.Security.SecurityElement.Escape(fileInfo.m_URL));

                    foreach (KeyValuePair<string, object> kvp in fileInfo.m_properties)
                    {
                        sbCommands.AppendFormat("<Field Name='{0}'>{1}</Field>", System.Security.SecurityElement.Escape(kvp.Key), System.Security.SecurityElement.Escape(Convert.ToString(kvp.Value)));
                    }
                    sbCommands.Append("</Method>");

                    XmlDocument emptyDoc = new XmlDocument();
                    XmlElement batch = emptyDoc.CreateElement("Batch");
                    batch.SetAttribute("OnError", "Continue");
                    batch.SetAttribute("ListVersion", fileInfo.m_listInfo.m_version);
                    batch.SetAttribute("PreCalc", "TRUE");
                    batch.InnerXml = sbCommands.ToString();

                    m_listService.Url = fileInfo.m_listInfo.m_webUrl + "/_vti_bin/Lists.asmx";
                    this.m_listService.UpdateListItems(fileInfo.m_listInfo.m_listName, batch);
                }
                uploaded = true;
            }
            catch (WebException ex)
            {
                if (!fileInfo.m_ensureFolders)
                {
                    throw new Exception(ex.Message);
                }
                uploaded = false;
            }
            return uploaded;
        }

        private string GetWsdlFromUrl(string url)
        {
            try
            {
                WebRequest request = WebRequest.Create(url);
                if (m_credentials != null)
                {
                    request.Credentials = m_credentials;
                }

                WebResponse response = request.GetResponse();
                Stream responseStream = response.GetResponseStream();
                StreamReader readStream = new StreamReader(responseStream, Encoding.UTF8);
                string readWsdl = readStream.ReadToEnd();
                readStream.Close();
                return readWsdl;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Return complete wsdl from route a file
        /// </summary>
        private string GetWsdlFromFile(string fileFullPathName)
        {
            //Get object file to know the extension
            FileInfo objFile_Wsdl = new FileInfo(fileFullPathName);

            //Validation of the type of file that will be loaded
            if (string.Equals(objFile_Wsdl.Extension, ".wsdl", StringComparison.OrdinalIgnoreCase))
            {
                //Loading File
                FileStream objWsdlFile = new FileStream(fileFullPathName, FileMode.Open, FileAccess.Read);
                StreamReader objReadFile = new StreamReader(objWsdlFile);

                //read content wsdl
                char[] wsdlDocument = new char[(int)objWsdlFile.Length];
                int read = objReadFile.ReadBlock(wsdlDocument, 0, wsdlDocument.Length);
                objReadFile.Close();
                return new string(wsdlDocument, 0, read);
            }
            else
            {
                throw new Exception(" CDynamicWebService_NotWSDL");
            }
        }

        /// <summary>
        /// Generate a complete tree from document library
        /// </summary>
        /// <returns>List with a tree of the document library</returns>
        private List<string> GetTree(List<string> list, string documentLibrary, SiteWS siteData)
        {
            _sFPUrl[] urls = null;
            siteData.EnumerateFolder(documentLibrary, out urls);
            if (urls != null)
            {
                for (int i = 0; i < urls.Length; i++)
                {
                    _sFPUrl url = urls[i];
                    if (url.IsFolder)
                    {
                        list.Add(url.Url);
                        GetTree(list, url.Url, siteData);
                    }
                }
            }
            return list;
        }
        #endregion
    }
}
