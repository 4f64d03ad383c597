using System;
using System.Collections.Generic;

namespace Black.NBT
{
	/// <summary>
	/// An enumeration indicating the type of data storaged in this tag instance.
	/// </summary>
	public enum TagType
	{
		/// <summary>
		/// An invalid or unkown type was read from the stream.
		/// </summary>
		Unknown = -255,
		/// <summary>
		/// Represents the end of a compound tag collection or an empty first tag.
		/// </summary>
		End = 0,
		/// <summary>
		/// A tag containing byte data.
		/// </summary>
		Byte,
		/// <summary>
		/// A tag containing short data.
		/// </summary>
		Short,
		/// <summary>
		/// A tag containing integer data.
		/// </summary>
		Int,
		/// <summary>
		/// A tag containing long data.
		/// </summary>
		Long,
		/// <summary>
		/// A tag containing float data.
		/// </summary>
		Float,
		/// <summary>
		/// A tag containing double data.
		/// </summary>
		Double,
		/// <summary>
		/// A tag containing a byte array.
		/// </summary>
		ByteArray,
		/// <summary>
		/// A tag containing a string.
		/// </summary>
		String,
		/// <summary>
		/// A tag containing a list of tags of the same type.
		/// </summary>
		List,
		/// <summary>
		/// A tag containing a collection of tags.
		/// </summary>
		Compound,
	}
}
