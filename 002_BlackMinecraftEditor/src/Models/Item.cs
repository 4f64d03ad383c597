/*
 * Describes one catalogue item whose fields are read from XML elements, and loads the whole
 * catalogue from an XML file embedded in the assembly. LoadItems opens the resource stream and
 * deserializes it as a list under a root element named Root. Each call builds a new list from the
 * resource.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;

namespace Black.Minecraft.Editor.Models
{
    /// <summary>Item definition</summary>
    [Serializable]
    [XmlRoot(ElementName = "Item")]
    public class Item
    {
        #region Propriété(s) Publique(s)
        /// <summary>Are enchanting allowed on this item</summary>
        [XmlElement(typeof(bool), ElementName = "CanEnchant")]
        public bool CanEnchant
        {
            get;
            set;
        }

        /// <summary>Are repairing allowed on this item</summary>
        [XmlElement(typeof(bool), ElementName = "CanRepair")]
        public bool CanRepair { get; set; }

        /// <summary>Is custom item</summary>
        [XmlIgnore]
        public bool Custom
        {
            get;
            set;
        }

        /// <summary>Damage value</summary>
        [XmlElement(typeof(short), ElementName = "Damage")]
        public short Damage { get; set; }

        /// <summary>Equipment</summary>
        [XmlElement(typeof(byte), ElementName = "EquipmentType")]
        public byte EquipmentType
        {
            get;
            set;
        }

        /// <summary>Item Id</summary>
        [XmlElement(typeof(short), ElementName = "Id")]
        public short Id
        {
            get;
            set;
        }

        /// <summary>Maximum stack size</summary>
        [XmlElement(typeof(byte), ElementName = "MaxStack")]
        public byte MaxStack
        {
            get;
            set;
        }

        /// <summary>Item's name</summary>
        [XmlElement(typeof(string), ElementName = "Name")]
        public string Name { get; set; }
        #endregion

        #region Constructeur(s) Public(s)
        /// <summary>Constructor</summary>
        public Item()
        {
            // Custom is marked XmlIgnore, so it is never read from the file, and every item built
            // by LoadItems keeps this false.
            Custom = false;
        }
        #endregion

        #region Méthode(s) Publique(s) et Interne(s)
        /// <summary>Load item list</summary>
        /// <returns>Item object</returns>
        public static List<Item> LoadItems()
        {
            try
            {
                List<Item> items;

                Assembly assembly = Assembly.GetExecutingAssembly();

                // The catalogue must be embedded under exactly this manifest resource name for the
                // stream to be found.
                using (Stream stream = assembly.GetManifestResourceStream("Black.Minecraft.Editor.Assets.ItemsList.xml"))
                {
                    // The Root override means the file's outer element must be named Root.
                    XmlSerializer serializer = new XmlSerializer(typeof(List<Item>), new XmlRootAttribute("Root"));
                    items = (List<Item>)serializer.Deserialize(stream);
                }

                return items;
            }
            catch (Exception)
            {
                // Any failure while opening or parsing the resource returns null instead of an
                // empty list, so callers must check for null.
                return null;
            }
        }
        #endregion
    }
}
