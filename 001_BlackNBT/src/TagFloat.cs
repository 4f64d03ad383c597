using System;
using System.IO;

namespace Black.NBT
{
	/// <summary>
	/// Represents an NBT Tag containing a value of Float data.
	/// </summary>
	public class TagFloat : Tag, ICloneable
	{
		//*****************
		// Private Fields 
		//*****************
		private float _value;

		//*****************
		// Properties
		//*****************
		// INTERFACE

		/// <summary>
		/// Gets or sets the float value of the TagFloat tag.
		/// </summary>
		public float Value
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
		/// Creates a new instance of a TagFloat tag and its name.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		public TagFloat(string name)
			: this(name, 0)
		{ }
		/// <summary>
		/// Creates a new instance of a TagFloat tag, its name, and its value.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		/// <param name="value">The float value stored by the tag.</param>
		public TagFloat(string name, float value)
			: base(name)
		{
			TagType = TagType.Float;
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
			NBTFile.WriteFloat(stream, Value);
		}

		//***************************
		// Public Static Methods
		//***************************
		// INTERFACE
		/// <summary>
		/// Reads a TagFloat tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <returns>A TagFloat tag containing any name and value read from the stream.</returns>
		public static TagFloat Read(MemoryStream stream)
		{ return Read(stream, true); }
		/// <summary>
		/// Reads a TagFloat tag and its value from an NBT stream.
		/// </summary>
		/// <param name="stream">The stream to read the tag from.</param>
		/// <param name="withName">A boolean indicating if the tag includes a name.</param>
		/// <returns>A TagFloat tag containing any name and value read from the stream.</returns>
		public static TagFloat Read(MemoryStream stream, bool withName)
		{
			string tagName = string.Empty;
			if (withName)
			{
				tagName = Tag.ReadName(stream);
			}

			TagFloat output = new TagFloat(tagName)
			{
				Value = NBTFile.ReadFloat(stream),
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
		public virtual TagFloat Clone()
		{
			TagFloat clone = this.MemberwiseClone() as TagFloat;
			return clone;
		}
	}
}
