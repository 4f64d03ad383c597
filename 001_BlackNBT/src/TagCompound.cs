using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Black.NBT
{
	/// <summary>
	/// Represents an NBT Tag containing a value of Compound data.
	/// </summary>
	public class TagCompound : Tag, ITagHierarchicalData, ICloneable
	{
		//*****************
		// Private Fields
		//*****************
		private ObservableCollection<Tag> _items;

		//*****************
		// Properties
		//*****************
		// INTERFACE

		/// <summary> 
		/// Gets the value containing the amount of items in the compound tag.
		/// </summary>
		public int Count
		{
			get { return Items.Count; }
		}
		/// <summary> 
		/// Gets the collection of <see cref="Tag"/> objects stored in this compound tag. 
		/// </summary>
		public ObservableCollection<Tag> Items
		{
			get { return _items; }
			private set
			{
				if (_items != value)
				{
					_items = value;
					OnPropertyChanged("Items");
				}
			}
		}
		/// <summary>
		/// Indexer to set or access the value in the collection at position n.
		/// </summary>
		/// <param name="index">An integer value indicating the position in the collection to access.</param>
		/// <returns>The NBT Tag located in the collection at the identified position.</returns>
		public Tag this[int index]
		{
			get 
			{
				if (index < 0 || index >= Count)
				{
					throw new IndexOutOfRangeException();
				}
				return Items[index]; 
			}
			set 
			{
				if (index < 0 || index >= Count)
				{
					throw new IndexOutOfRangeException();
				}
				Items[index] = value; 
			}
		}
		/// <summary>
		/// Indexer to set or access the value in the collection with the name provided.
		/// </summary>
		/// <param name="name">A string value indicating the name of the Tag to access.</param>
		/// <returns>The NBT Tag in the collection with the identified positioned name.</returns>
		public Tag this[string name]
		{
			get 
			{
				Tag item = (from p in Items where p.Name == name select p).FirstOrDefault();
				return item;
			}
			set 
			{
				for (int i = 0; i < Count; i++)
				{
					if (Items[i].Name == name)
					{
						Items[i] = value;
						return;
					}					
				}
				throw new ArgumentException(string.Format("The name '{0}' does not exist in the collection.", name), "name");
			}
		}

		//*****************
		// Constructors
		//*****************
		// INTERFACE

		/// <summary>
		/// Creates a new instance of a TagCompound tag and its name.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		public TagCompound(string name)
			: base(name)
		{
			TagType = TagType.Compound;
			_items = new ObservableCollection<Tag>();
		}

		//***************************
		// Public Methods
		//***************************
		public bool Contains(string name)
		{
			Tag item = (from p in _items where p.Name == name select p).FirstOrDefault();
			return (item != null);
		}
		public bool Contains<T>(string name) where T : Tag
		{
			Tag item = (from p in _items where p.Name == name && p.GetType() == typeof(T) select p).FirstOrDefault();
			return (item != null);
		}
		public bool Contains(string name, TagType type)
		{
			Tag item = (from p in _items where p.Name == name && p.TagType == type select p).FirstOrDefault();
			return (item != null);
		}

		//***************************
		// Internal Methods
		//***************************

		internal override void WriteToStream(MemoryStream stream, bool fromList)
		{
			if (!fromList)
			{
				stream.WriteByte((byte)TagType);
				NBTFile.WriteString(stream, Name);
			}
			foreach (Tag item in Items)
			{
				item.WriteToStream(stream);
			}
			TagEnd.WriteTagEnd(stream);
		}

		//***************************
		// Public Static Methods
		//***************************
		// INTERFACE
		/// <summary>
		/// Reads a TagCompound tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <returns>A TagCompound tag containing any name and value read from the stream.</returns>
		public static TagCompound Read(MemoryStream stream)
		{ return Read(stream, true); }
		/// <summary>
		/// Reads a TagCompound tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <param name="withName">A boolean indicating if the tag includes a name.</param>
		/// <returns>A TagCompound tag containing any name and value read from the stream.</returns>
		public static TagCompound Read(MemoryStream stream, bool withName)
		{
			// create a list to store the data of the tags encapsulated
			List<Tag> tags = new List<Tag>();

			// Read the tag name from the stream.
			string tagName = string.Empty;
			if (withName)
			{
				tagName = Tag.ReadName(stream);
			}

			// Create a new instance of the TagCompound, and set its name.
			TagCompound output = new TagCompound(tagName);
			bool endTagRead = false;

			// Loop through the stream, until the TagEnd segment is read, stopping the cycle.
			while (!endTagRead)
			{
				int type = stream.ReadByte();
				switch ((TagType)type)
				{
					case TagType.Byte:
						tags.Add(TagByte.Read(stream));
						break;
					case TagType.ByteArray:
						tags.Add(TagByteArray.Read(stream));
						break;
					case TagType.Compound:
						tags.Add(TagCompound.Read(stream));
						break;
					case TagType.Double:
						tags.Add(TagDouble.Read(stream));
						break;
					case TagType.End:
						endTagRead = true;
						break;
					case TagType.Float:
						tags.Add(TagFloat.Read(stream));
						break;
					case TagType.Int:
						tags.Add(TagInt.Read(stream));
						break;
					case TagType.List:
						tags.Add(TagList.Read(stream));
						break;
					case TagType.Long:
						tags.Add(TagLong.Read(stream));
						break;
					case TagType.Short:
						tags.Add(TagShort.Read(stream));
						break;
					case TagType.String:
						tags.Add(TagString.Read(stream));
						break;
					default:
						throw new InvalidDataException("Read invalid or unknow Tag Data Type.");
				}
			}

			// Sort the values of the tag list.
			tags.Sort();

			// Add the sorted elements to the Root collection.
			foreach (Tag tag in tags)
			{
				output.Items.Add(tag);
			}

			// Return the new object.
			return output;
		}

		//***************************
		// ICloneable Implementation
		//***************************
		object ICloneable.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// Performs a complete duplication of this object.
		/// </summary>
		/// <returns>An duplicate instance of this object and all its values.</returns>
		public virtual TagCompound Clone()
		{
			// Duplicate all the values. Clone List Elements as well.
			TagCompound clone = this.MemberwiseClone() as TagCompound;

			// Clone any sub elements the same.
			clone.Items = new ObservableCollection<Tag>();
			foreach (ICloneable tag in Items)
			{
				clone.Items.Add(tag.Clone() as Tag);
			}

			return clone;
		}
	}
}
