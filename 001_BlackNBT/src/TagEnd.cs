using System;
using System.IO;

namespace Black.NBT
{
	/// <summary>
	/// Represents an NBT Tag containing the end tag bit.
	/// </summary>
	public class TagEnd : Tag, ICloneable
	{
		//*****************
		// Constructors
		//*****************
		// INTERFACE
		/// <summary>
		/// Creates a new instance of a TagEnd tag and its name.
		/// </summary>
		/// <param name="name">The name of the tag.</param>
		public TagEnd(string name)
			: base(name)
		{
			TagType = TagType.End;
		}

		//***************************
		// Internal Methods
		//***************************

		internal override void WriteToStream(MemoryStream stream, bool fromList)
		{
			stream.WriteByte((byte)TagType);
		}
		internal static void WriteTagEnd(MemoryStream stream)
		{
			stream.WriteByte((byte)TagType.End);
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
		public virtual TagEnd Clone()
		{
			TagEnd clone = this.MemberwiseClone() as TagEnd;
			return clone;
		}
	}
}
