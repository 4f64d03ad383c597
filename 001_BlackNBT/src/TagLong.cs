using System;
using System.IO;

namespace Black.NBT
{
	/// <summary>
	/// Represents an NBT Tag containing a value of Long data.
	/// </summary>
	public class TagLong : Tag, ICloneable
	{
		//*****************
		// Private Fields 
		//*****************
		private long _value;

		//*****************
		// Properties
		//*****************
		// INTERFACE

		/// <summary>
		/// Gets or sets the long value of the TagLong tag.
		/// </summary>
		public long Value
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
		/// Creates a new instance of a TagLong tag and its name.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		public TagLong(string name)
			: this(name, 0)
		{ }
		/// <summary>
		/// Creates a new instance of a TagLong tag, its name, and its value.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		/// <param name="value">The long value stored by the tag.</param>
		public TagLong(string name, long value)
			: base(name)
		{
			TagType = TagType.Long;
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
			NBTFile.WriteLong(stream, Value);
		}

		//***************************
		// Public Static Methods
		//***************************
		// INTERFACE
		/// <summary>
		/// Reads a TagLong tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <returns>A TagLong tag containing any name and value read from the stream.</returns>
		public static TagLong Read(MemoryStream stream)
		{ return Read(stream, true); }
		/// <summary>
		/// Reads a TagLong tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <param name="withName">A boolean indicating if the tag includes a name.</param>
		/// <returns>A TagLong tag containing any name and value read from the stream.</returns>
		public static TagLong Read(MemoryStream stream, bool withName)
		{
			string tagName = string.Empty;
			if (withName)
			{
				tagName = Tag.ReadName(stream);
			}

			TagLong output = new TagLong(tagName)
			{
				Value = NBTFile.ReadLong(stream),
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
		public virtual TagLong Clone()
		{
			TagLong clone = this.MemberwiseClone() as TagLong;
			return clone;
		}
	}
}
