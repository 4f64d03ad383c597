/*
 * Describes a server by name and folder and keeps the list of such servers as serverlist.xml in
 * isolated storage scoped to the user and the assembly. GetServerList and SetServerList read and
 * write the whole list at once under a Root element, so each save replaces everything stored
 * before.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Black.Minecraft.Editor.Models
{
    /// <summary>Server definition</summary>
    [Serializable]
    [XmlRoot(ElementName = "ServerDefinition")]
    public class ServerDefinition
    {
        #region Propriété(s) Publique(s)
        /// <summary>Server folder</summary>
        [XmlElement(typeof(string), ElementName = "Directory")]
        public string Directory
        {
            get;
            set;
        }

        /// <summary>Server name</summary>
        [XmlElement(typeof(string), ElementName = "Name")]
        public string Name
        {
            get;
            set;
        }
        #endregion

        #region Constructeur(s) Public(s)
        /// <summary>Constructor</summary>
        public ServerDefinition()
        {
        }
        #endregion

        #region Méthode(s) Publique(s) et Interne(s)
        /// <summary>Get server list</summary>
        /// <returns>Server list</returns>
        public static List<ServerDefinition> GetServerList()
        {
            // The list starts empty, so a missing file yields an empty list and never null.
            List<ServerDefinition> list = new List<ServerDefinition>();

            using (IsolatedStorageFile io = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                if (!io.FileExists("serverlist.xml"))
                {
                    return list;
                }

                using (IsolatedStorageFileStream stream = io.OpenFile("serverlist.xml", System.IO.FileMode.Open))
                {
                    // Deserialize replaces the empty list. An empty Root element gives an empty
                    // list, while malformed XML throws to the caller because nothing here catches
                    // it.
                    XmlSerializer serializer = new XmlSerializer(typeof(List<ServerDefinition>), new XmlRootAttribute("Root"));
                    list = (List<ServerDefinition>)serializer.Deserialize(stream);
                }
            }

            return list;
        }

        /// <summary>Set server list</summary>
        /// <param name="list">Server list</param>
        public static void SetServerList(List<ServerDefinition> list)
        {
            using (IsolatedStorageFile io = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                // FileMode.Create truncates any earlier file before the list is written, so
                // servers removed from the list also disappear from storage.
                using (IsolatedStorageFileStream stream = io.OpenFile("serverlist.xml", System.IO.FileMode.Create))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(List<ServerDefinition>), new XmlRootAttribute("Root"));
                    serializer.Serialize(stream, list);
                }
            }
        }
        #endregion
    }
}
