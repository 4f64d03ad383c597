/*
 * Builds NBT byte streams by hand for the tests: each method appends big-endian bytes to one
 * MemoryStream and returns the builder, so calls chain in the order the bytes must appear. ToFile
 * writes everything appended so far to a new temporary file, gzipped or raw.
 */
using System;
using System.Buffers.Binary;
using System.IO;
using System.IO.Compression;
using System.Text;
using Black.NBT;

namespace Black.NBT.Tests
{
	/// <summary>Builds big-endian NBT data by hand, and writes it to temporary files.</summary>
	internal sealed class NbtBytes
	{
		private readonly MemoryStream _data = new MemoryStream();

		public NbtBytes Raw(params byte[] bytes) { _data.Write(bytes, 0, bytes.Length); return this; }
		public NbtBytes Head(TagType type, string name) { return Raw((byte)type).Str(name); }
		/// <summary>
		/// The length prefix counts UTF-8 bytes, not characters: "héllo" has 5 characters but
		/// writes a length of 6, since é takes two bytes.
		/// </summary>
		public NbtBytes Str(string text) { byte[] b = Encoding.UTF8.GetBytes(text); return Short((short)b.Length).Raw(b); }
		public NbtBytes Short(short value) { byte[] b = new byte[2]; BinaryPrimitives.WriteInt16BigEndian(b, value); return Raw(b); }
		public NbtBytes Int(int value) { byte[] b = new byte[4]; BinaryPrimitives.WriteInt32BigEndian(b, value); return Raw(b); }
		public NbtBytes Long(long value) { byte[] b = new byte[8]; BinaryPrimitives.WriteInt64BigEndian(b, value); return Raw(b); }
		public NbtBytes Float(float value) { byte[] b = new byte[4]; BinaryPrimitives.WriteSingleBigEndian(b, value); return Raw(b); }
		public NbtBytes Double(double value) { byte[] b = new byte[8]; BinaryPrimitives.WriteDoubleBigEndian(b, value); return Raw(b); }
		public NbtBytes End() { return Raw(0); }

		/// <summary>A raw list of the ints 0 to count - 1 named "numbers", without its compound.</summary>
		public NbtBytes Numbers(int count)
		{
			// Header, element type and count come first; Numbers(2), for example, then appends the
			// ints 0 and 1, four bytes each.
			Head(TagType.List, "numbers").Raw((byte)TagType.Int).Int(count);
			for (int i = 0; i < count; i++)
			{
				Int(i);
			}
			return this;
		}

		public string ToFile(bool compressed)
		{
			string path = Path.GetTempFileName();
			using (FileStream file = File.Create(path))
			using (Stream target = compressed ? new GZipStream(file, CompressionMode.Compress) : (Stream)file)
			{
				// The buffer isn't cleared, so a second ToFile writes the same bytes again.
				_data.WriteTo(target);
			}
			return path;
		}
	}
}
