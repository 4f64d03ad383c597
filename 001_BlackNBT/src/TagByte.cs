using System;
using System.IO;

namespace Black.NBT
{
	/// <summary>
	/// Represents an NBT Tag containing a value of Byte data.
	/// </summary>
	public class TagByte : Tag, ICloneable
	{
		//*****************
		// Private Fields 
		//*****************
		private byte _value;

		//*****************
		// Properties
		//*****************
		// INTERFACE

		/// <summary>
		/// Gets or sets the byte value of the TagByte tag.
		/// </summary>
		public byte Value
		{
			get { return _value; }
			set
			{
				// If the value set is not the same as the current value, update the reference and raise the property changed.
				if (_value != value)
				{
					_value = value;
					OnPropertyChanged("Value");
				}
			}
		}
		//*****************
		// Constructors
		//*****************
		// INTERFACE
		/// <summary>
		/// Creates a new instance of a TagByte tag and its name.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		public TagByte(string name)
			: this(name, 0)
		{ }
		/// <summary>
		/// Creates a new instance of a TagByte tag, its name, and its value.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		/// <param name="value">The byte value stored by the tag.</param>
		public TagByte(string name, byte value)
			: base(name)
		{
			TagType = TagType.Byte;
			Value = value;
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
			NBTFile.WriteByte(stream, Value);
		}

		//***************************
		// Public Static Methods
		//***************************
		// INTERFACE
		/// <summary>
		/// Reads a TagByte tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <returns>A TagByte tag containing any name and value read from the stream.</returns>
		public static TagByte Read(MemoryStream stream)
		{ return Read(stream, true); }
		/// <summary>
		/// Reads a TagByte tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <param name="withName">A boolean indicating if the tag includes a name.</param>
		/// <returns>A TagByte tag containing any name and value read from the stream.</returns>
		public static TagByte Read(MemoryStream stream, bool withName)
		{
			string tagName = string.Empty;
			if (withName)
			{
				tagName = Tag.ReadName(stream);
			}

			TagByte output = new TagByte(tagName)
			{
				Value = NBTFile.ReadByte(stream),
			};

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
		public virtual TagByte Clone()
		{
			TagByte clone = this.MemberwiseClone() as TagByte;
			return clone;
		}
	}
}
