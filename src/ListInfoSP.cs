/*
 * Reads the ID, version and root folder of one list from a List node. It also keeps the web URL
 * the service was called at. A missing attribute throws NullReferenceException.
 */
namespace PrireNor.PM.Common
{
    using System;
    using System.Xml;

    /// <summary>
    /// A list of a sharepoint site, read from a List node of GetListCollection
    /// </summary>
    public class ListInfoSP
    {
        #region Properties
        internal string m_listName;
        internal string m_version;
        internal string m_rootFolder;
        internal string m_webUrl;
        #endregion

        #region Constructor
        internal ListInfoSP(XmlNode listNode, string serviceUrl)
        {
            m_listName = listNode.Attributes["ID"].Value;
            m_version = listNode.Attributes["Version"].Value;
            // /Docs and /Docs/ both become /Docs/.
            m_rootFolder = listNode.Attributes["RootFolder"].Value.TrimEnd('/') + "/";
            m_webUrl = serviceUrl.Substring(0, serviceUrl.IndexOf("/_vti_bin/", StringComparison.OrdinalIgnoreCase));
        }
        #endregion
    }
}
