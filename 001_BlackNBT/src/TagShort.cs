using System;
using System.IO;

namespace Black.NBT
{
	/// <summary>
	/// Represents an NBT Tag containing a value of Short data.
	/// </summary>
	public class TagShort : Tag, ICloneable
	{
		//*****************
		// Private Fields 
		//*****************
		private Int16 _value;

		//*****************
		// Properties
		//*****************
		// INTERFACE

		/// <summary>
		/// Gets or sets the short value of the TagShort tag.
		/// </summary>
		public Int16 Value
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
		/// Creates a new instance of a TagShort tag and its name.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		public TagShort(string name)
			: this(name, 0)
		{ }
		/// <summary>
		/// Creates a new instance of a TagShort tag, its name, and its value.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		/// <param name="value">The short value stored by the tag.</param>
		public TagShort(string name, Int16 value)
			: base(name)
		{
			TagType = TagType.Short;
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
			NBTFile.WriteShort(stream, Value);
		}

		//***************************
		// Public Static Methods
		//***************************
		// INTERFACE
		/// <summary>
		/// Reads a TagShort tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <returns>A TagShort tag containing any name and value read from the stream.</returns>
		public static TagShort Read(MemoryStream stream)
		{ return Read(stream, true); }
		/// <summary>
		/// Reads a TagShort tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <param name="withName">A boolean indicating if the tag includes a name.</param>
		/// <returns>A TagShort tag containing any name and value read from the stream.</returns>
		public static TagShort Read(MemoryStream stream, bool withName)
		{
			string tagName = string.Empty;
			if (withName)
			{
				tagName = Tag.ReadName(stream);
			}

			TagShort output = new TagShort(tagName)
			{
				Value = NBTFile.ReadShort(stream),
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
		public virtual TagShort Clone()
		{
			TagShort clone = this.MemberwiseClone() as TagShort;
			return clone;
		}
	}
}
