using System;
using System.IO;

namespace Black.NBT
{
	/// <summary>
	/// Represents an NBT Tag containing a value of ByteArray data.
	/// </summary>
	public class TagByteArray : Tag, ICloneable
	{
		//*****************
		// Private Fields 
		//*****************
		private byte[] _value;

		//*****************
		// Properties
		//*****************
		// INTERFACE

		/// <summary>
		/// Gets or sets the byte array value of the TagByteArray tag.
		/// </summary>
		public byte[] Value
		{
			get { return _value; }
			set
			{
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
		/// Creates a new instance of a TagByteArray tag and its name.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		public TagByteArray(string name)
			: base(name)
		{
			TagType = TagType.ByteArray;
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
			NBTFile.WriteByteArray(stream, Value);
		}

		//***************************
		// Public Static Methods
		//***************************
		// INTERFACE
		/// <summary>
		/// Reads a TagByteArray tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <returns>A TagByteArray tag containing any name and value read from the stream.</returns>
		public static TagByteArray Read(MemoryStream stream)
		{ return Read(stream, true); }
		/// <summary>
		/// Reads a TagByteArray tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <param name="withName">A boolean indicating if the tag includes a name.</param>
		/// <returns>A TagByteArray tag containing any name and value read from the stream.</returns>
		public static TagByteArray Read(MemoryStream stream, bool withName)
		{
			string tagName = string.Empty;
			if (withName)
			{
				tagName = Tag.ReadName(stream);
			}

			TagByteArray output = new TagByteArray(tagName)
			{
				Value = NBTFile.ReadByteArray(stream),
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
		public virtual TagByteArray Clone()
		{
			TagByteArray clone = this.MemberwiseClone() as TagByteArray;
			clone._value = (byte[])_value?.Clone();
			return clone;
		}
	}
}
