using System;
using System.IO;

namespace Black.NBT
{
	/// <summary>
	/// Represents an NBT Tag containing a value of Double data.
	/// </summary>
	public class TagDouble : Tag, ICloneable
	{
		//*****************
		// Private Fields 
		//*****************
		private double _value;

		//*****************
		// Properties
		//*****************
		// INTERFACE

		/// <summary>
		/// Gets or sets the double value of the TagDouble tag.
		/// </summary>
		public double Value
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
		/// Creates a new instance of a TagDouble tag and its name.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		public TagDouble(string name)
			: this(name, 0)
		{ }
		/// <summary>
		/// Creates a new instance of a TagDouble tag, its name, and its value.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		/// <param name="value">The double value stored by the tag.</param>
		public TagDouble(string name, double value)
			: base(name)
		{
			TagType = TagType.Double;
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
			NBTFile.WriteDouble(stream, Value);
		}

		//***************************
		// Public Static Methods
		//***************************
		// INTERFACE
		/// <summary>
		/// Reads a TagDouble tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <returns>A TagDouble tag containing any name and value read from the stream.</returns>
		public static TagDouble Read(MemoryStream stream)
		{ return Read(stream, true); }
		/// <summary>
		/// Reads a TagDouble tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <param name="withName">A boolean indicating if the tag includes a name.</param>
		/// <returns>A TagDouble tag containing any name and value read from the stream.</returns>
		public static TagDouble Read(MemoryStream stream, bool withName)
		{
			string tagName = string.Empty;
			if (withName)
			{
				tagName = Tag.ReadName(stream);
			}

			TagDouble output = new TagDouble(tagName)
			{
				Value = NBTFile.ReadDouble(stream),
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
		public virtual TagDouble Clone()
		{
			TagDouble clone = this.MemberwiseClone() as TagDouble;
			return clone;
		}
	}
}
