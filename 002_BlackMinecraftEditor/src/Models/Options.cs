/*
 * Holds the user's editor options and stores them as options.xml in isolated storage scoped to the
 * user and the assembly. GetOptions reads the file, or falls back to defaults when the file does
 * not exist, and SetOptions overwrites it. Both use a serializer with a Root element, so a file
 * written by one can be read by the other.
 */
using System;
using System.IO.IsolatedStorage;
using System.Xml.Serialization;

namespace Black.Minecraft.Editor.Models
{
    /// <summary>Option definition</summary>
    [Serializable]
    [XmlRoot(ElementName = "Options")]
    public class Options
    {
        #region Propriété(s) Publique(s)
        /// <summary>Backup newly open file</summary>
        [XmlElement(typeof(bool), ElementName = "BackupFile")]
        public bool BackupFile
        {
            get;
            set;
        }

        /// <summary>Auto open last file</summary>
        [XmlElement(typeof(string), ElementName = "LastFile")]
        public string LastFile
        {
            get;
            set;
        }

        /// <summary>Is auto open last file enabled</summary>
        [XmlElement(typeof(bool), ElementName = "LoadLastFile")]
        public bool LoadLastFile
        {
            get;
            set;
        }
        #endregion

        #region Constructeur(s) Public(s)
        /// <summary>Constructor</summary>
        public Options()
        {
            // These defaults apply on first run. They also apply to elements missing from an
            // existing file, because XmlSerializer builds the object with this constructor before
            // filling in the elements it finds.
            BackupFile = true;
            LoadLastFile = false;
        }
        #endregion

        #region Méthode(s) Publique(s) et Interne(s)
        /// <summary>Get options</summary>
        /// <returns>Options</returns>
        public static Options GetOptions()
        {
            Options options = null;

            using (IsolatedStorageFile io = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                // With no saved file, a fresh Options with defaults is returned. Parse errors on
                // an existing file are not caught here and reach the caller.
                if (!io.FileExists("options.xml"))
                {
                    return new Options();
                }

                using (IsolatedStorageFileStream stream = io.OpenFile("options.xml", System.IO.FileMode.Open))
                {
                    // The Root override replaces the Options name from XmlRoot, so the saved
                    // file's outer element is Root.
                    XmlSerializer serializer = new XmlSerializer(typeof(Options), new XmlRootAttribute("Root"));
                    options = (Options)serializer.Deserialize(stream);
                }
            }

            return options;
        }

        /// <summary>Set options</summary>
        /// <param name="item">Options</param>
        public static void SetOptions(Options item)
        {
            using (IsolatedStorageFile io = IsolatedStorageFile.GetUserStoreForAssembly())
            {
                // FileMode.Create truncates any existing file, so each save replaces the whole
                // document.
                using (IsolatedStorageFileStream stream = io.OpenFile("options.xml", System.IO.FileMode.Create))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Options), new XmlRootAttribute("Root"));
                    serializer.Serialize(stream, item);
                }
            }
        }
        #endregion
    }
}
