/*
 * Uploads one local file to a SharePoint site and prints what the site holds. It works through a
 * single SharePointManager in three steps. First it lists the document libraries. Then it uploads
 * the file into an Example folder of the first library, using the file name as Title. Last, it
 * prints the folder tree of the libraries.
 */
namespace PrireNor.PM.Common.Example
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class Program
    {
        /// <summary>
        /// ARGS = site URL, user, password, a local file
        /// </summary>
        public static void Main(string[] args)
        {
            string site = args[0].TrimEnd('/');
            SharePointManager manager = new SharePointManager(site, args[1], args[2]);
            List<string> libraries = manager.GetDocumentLibraries(site);
            Console.WriteLine("Document libraries: " + string.Join(", ", libraries.ToArray()));

            Dictionary<string, object> properties = new Dictionary<string, object>();
            // For C:\models\order.bpmn the Title is "order".
            properties["Title"] = Path.GetFileNameWithoutExtension(args[3]);
            string destination = site + "/" + libraries[0] + "/Example/" + Path.GetFileName(args[3]);
            Console.WriteLine("Uploaded " + destination + ": " + manager.Upload(destination, File.ReadAllBytes(args[3]), properties));

            Console.WriteLine("Document library tree:");
            foreach (string path in manager.GetDocumentLibraryTree(site))
            {
                Console.WriteLine("  " + path);
            }
        }
    }
}
