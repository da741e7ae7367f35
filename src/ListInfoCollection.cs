/*
 * Caches the lists of a site, keyed by list ID, and finds the list whose root folder starts a
 * file's path. Lists is filled from GetListCollection on its first read and is never refreshed.
 * Find sets the shared service URL to the file's host before it reads Lists. As a result, the
 * first Find decides which host's lists are cached, and later calls match against that cache.
 */
namespace PrireNor.PM.Common
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// The lists of a sharepoint site, loaded from its Lists service when first read
    /// </summary>
    public class ListInfoCollection
    {
        #region Properties
        private ListWS m_listService;
        private Dictionary<string, ListInfoSP> m_lists;

        public Dictionary<string, ListInfoSP> Lists
        {
            get
            {
                if (m_lists == null)
                {
                    m_lists = new Dictionary<string, ListInfoSP>();
                    foreach (XmlNode child in m_listService.GetListCollection().ChildNodes)
                    {
                        ListInfoSP list = new ListInfoSP(child, m_listService.Url);
                        // m_listName holds the ID attribute, so a repeated ID keeps the last node
                        // read.
                        m_lists[list.m_listName] = list;
                    }
                }
                return m_lists;
            }
        }
        #endregion

        #region Constructor
        public ListInfoCollection(ListWS listService)
        {
            m_listService = listService;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Find the list that holds a file, on the root site of the file
        /// </summary>
        public ListInfoSP Find(FileInfoSP fileInfo)
        {
            m_listService.Url = fileInfo.URI.GetLeftPart(UriPartial.Authority) + "/_vti_bin/Lists.asmx";
            // Unescaping turns %20 into a space, so the path can match root folders such as
            // /Shared Documents/.
            string path = Uri.UnescapeDataString(fileInfo.URI.AbsolutePath);
            foreach (ListInfoSP list in this.Lists.Values)
            {
                // Root folders end in '/', so /Docs/ does not match a file under /Docs2/; the
                // first list that matches is returned, and null if none does.
                if (path.StartsWith(list.m_rootFolder, StringComparison.OrdinalIgnoreCase))
                {
                    return list;
                }
            }
            return null;
        }
        #endregion
    }
}
