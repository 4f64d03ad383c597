using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Black.NBT
{
	/// <summary>
	/// Represents an NBT Tag containing a value of List data.
	/// </summary>
	public class TagList : Tag, ITagHierarchicalData, ICloneable
	{
		//*****************
		// Private Fields
		//*****************
		private TagType _tagType;
		private ObservableCollection<Tag> _items;

		//*****************
		// Properties
		//*****************
		// INTERFACE

		/// <summary> 
		/// Gets the value containing the amount of items in the list tag.
		/// </summary>
		public int Count
		{
			get { return Items.Count; }
		}

		/// <summary> 
		/// Gets the collection of <see cref="Tag"/> objects stored in this list tag. 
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
		/// Gets or sets the TagType of the contents of this Tag List.
		/// </summary>
		public TagType Type
		{
			get { return _tagType; }
			set
			{
				if (_tagType != value)
				{
					_tagType = value;
					OnPropertyChanged("Type");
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

		//*****************
		// Constructors
		//*****************
		// INTERFACE

		/// <summary>
		/// Creates a new instance of a TagList tag and its name.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		public TagList(string name) : base(name)
		{
			TagType = TagType.List;
			_items = new ObservableCollection<Tag>();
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
			NBTFile.WriteByte(stream, (byte)Type);
			NBTFile.WriteInt(stream, Items.Count);
			foreach (Tag item in Items)
			{
				item.WriteToStream(stream, true);
			}
		}

		//***************************
		// Public Static Methods
		//***************************
		// INTERFACE
		/// <summary>
		/// Reads a TagList tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <returns>A TagList tag containing any name and value read from the stream.</returns>
		public static TagList Read(MemoryStream stream)
		{ return Read(stream, true); }
		/// <summary>
		/// Reads a TagList tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <param name="withName">A boolean indicating if the tag includes a name.</param>
		/// <returns>A TagList tag containing any name and value read from the stream.</returns>
		public static TagList Read(MemoryStream stream, bool withName)
		{
			// create a list to store the data of the tags encapsulated
			List<Tag> tags = new List<Tag>();

			// Read the tag name from the stream.
			string tagName = string.Empty;
			if (withName)
			{
				tagName = Tag.ReadName(stream);
			}
			TagList output = new TagList(tagName);
			output.Type = (TagType)NBTFile.ReadByte(stream);

			// Read the list of contents to be read from the stream.
			int count = NBTFile.ReadInt(stream);
			if (count > 0)
			{
				// Every list element occupies at least one byte of the stream.
				NBTFile.EnsureAvailable(stream, count);
			}
			for (int i = 0; i < count; i++)
			{
				// Read the content type of the contents.
				switch (output.Type)
				{
					case TagType.Byte:
						tags.Add(TagByte.Read(stream, false));
						break;
					case TagType.ByteArray:
						tags.Add(TagByteArray.Read(stream, false));
						break;
					case TagType.Compound:
						tags.Add(TagCompound.Read(stream, false));
						break;
					case TagType.Double:
						tags.Add(TagDouble.Read(stream, false));
						break;
					case TagType.Float:
						tags.Add(TagFloat.Read(stream, false));
						break;
					case TagType.Int:
						tags.Add(TagInt.Read(stream, false));
						break;
					case TagType.List:
						tags.Add(TagList.Read(stream, false));
						break;
					case TagType.Long:
						tags.Add(TagLong.Read(stream, false));
						break;
					case TagType.Short:
						tags.Add(TagShort.Read(stream, false));
						break;
					case TagType.String:
						tags.Add(TagString.Read(stream, false));
						break;
					default:
						throw new InvalidDataException("Read invalid or unknow Tag Data Type.");
				}
			}

			// Add the elements to the Root collection in the file's order.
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
		public virtual TagList Clone()
		{
			// Duplicate all the values. Clone List Elements as well.
			TagList clone = this.MemberwiseClone() as TagList;

			// Clone any sub elements the same.
			clone.Items = new ObservableCollection<Tag>();
			foreach (ICloneable item in Items)
			{
				clone.Items.Add(item.Clone() as Tag);
			}

			return clone;
		}
	}
}
