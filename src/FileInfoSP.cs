/*
 * Bundles what one upload needs: the target URL, the file bytes and optional list fields.
 * m_ensureFolders starts true, and m_listInfo starts null.
 */
namespace PrireNor.PM.Common
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// A document to upload to a sharepoint document library
    /// </summary>
    public class FileInfoSP
    {
        #region Properties
        internal string m_URL;
        internal byte[] m_bytes;
        internal Dictionary<string, object> m_properties;
        internal ListInfoSP m_listInfo;
        public bool m_ensureFolders;

        internal Uri URI
        {
            // A new Uri is parsed on each read, so a relative or malformed m_URL throws
            // UriFormatException here, not in the constructor.
            get { return new Uri(m_URL); }
        }

        internal bool HasProperties
        {
            // A null dictionary and an empty one both count as no properties.
            get { return m_properties != null && m_properties.Count > 0; }
        }
        #endregion

        #region Constructor
        public FileInfoSP(string url, byte[] bytes, Dictionary<string, object> properties)
        {
            m_URL = url;
            m_bytes = bytes;
            m_properties = properties;
            m_ensureFolders = true;
        }
        #endregion
    }
}
