using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.IO.Compression;

namespace Black.NBT
{
	/// <summary>
	/// Read and write NBT File formats as an NBTFile Object.
	/// </summary>
	public class NBTFile
	{
		//*****************
		// Properties
		//*****************
		// INTERFACE

		/// <summary>
		/// Gets or sets the Filename of the NBTFile.
		/// </summary>
		public string Filename { get; set; }
		/// <summary>
		/// Gets a boolean value indicating if the NBTFile was compressed using standard GZIP compression. 
		/// </summary>
		public bool IsCompressed { get; private set; }
		/// <summary>
		/// Gets the TagCompound which forms the root node of the file's NBT Tags.
		/// </summary>
		public TagCompound Root { get; private set; }

		//*****************
		// Constructors
		//*****************
		// INTERFACE
		/// <summary>
		/// Creates a new instance of an NBTFile.
		/// </summary>
		/// <param name="filename">Gets or sets the Filename of the NBTFile to be loaded.</param>
		/// <param name="compressed">Gets or sets a boolean value indicating if the NBTFile was compressed using standard GZIP compression.</param>
		private NBTFile(string filename, bool compressed)
		{
			Filename = filename;
			IsCompressed = compressed;

			LoadFile();
		}

		//*****************
		// Public Methods
		//*****************
		// INTERFACE
		/// <summary>
		/// Saves the file using the default filename and a standard GZIP compression.
		/// </summary>
		public void Save()
		{
			SaveFile(Filename, true);
		}
		/// <summary>
		/// Saves the file using the default filename and the provided compression option.
		/// </summary>
		/// <param name="compressed">Boolean value indicating if the file should be compressed using standrd GZIP compression..</param>
		public void Save(bool compressed)
		{
			SaveFile(Filename, compressed);
		}
		/// <summary>
		/// Saves the file using a filename and a standard GZIP compression.
		/// </summary>
		/// <param name="filename">The new filename to save the file to.</param>
		public void SaveAs(string filename)
		{
			SaveFile(filename, true);
		}
		/// <summary>
		/// Saves the file using a filename and the provided compression option.
		/// </summary>
		/// <param name="filename">The new filename to save the file to.</param>
		/// <param name="compressed">Boolean value indicating if the file should be compressed using standrd GZIP compression..</param>
		public void SaveAs(string filename, bool compressed)
		{
			SaveFile(filename, compressed);
		}
		//*****************
		// Private Methods
		//*****************
		/// <summary>
		/// Loads an NBT file into its root tag collection.
		/// </summary>
		private void LoadFile()
		{
			using(MemoryStream stream = ReadFile()) 
			{
				// Check to see if the first byte is a Tag Compound object.
				int type = stream.ReadByte();
				if ((TagType)type == TagType.Compound)
				{
					// Call the Tag Compound's read method to read the collection from the stream.
					Root = TagCompound.Read(stream);
				}
				else
				{
					// If a compound tag is not read first, raise an exception that the file format is invalid. 
					throw new InvalidDataException("File format does not start with a TAG Compound.");
				}
			}
		}

		/// <summary>
		/// Reads the NBT file into a memory stream buffer.
		/// </summary>
		/// <returns>An bufferred stream cached in memory containing the file data.</returns>
		private MemoryStream ReadFile()
		{
			MemoryStream output = null;

			using(FileStream input = File.OpenRead(Filename)) 
			{

				if (IsCompressed)
				{
					using(GZipStream zipped = new GZipStream(input, CompressionMode.Decompress))
					{
						output = new MemoryStream((int)input.Length);
						zipped.CopyTo(output);
					}
				}
				else
				{
					output = new MemoryStream((int)input.Length);
					input.CopyTo(output);
				}
			}

			// After loading the buffer, and the content, seek the stream back to the first position.
			output.Seek(0, SeekOrigin.Begin);

			return output;
		}
		/// <summary>
		/// Writes the NBT file out to the disk at the provided file name location.
		/// </summary>
		private void SaveFile(string filename, bool compressed)
		{
			using(MemoryStream output = new MemoryStream())
			{
				// Write the root tag to the output stream.
				Root.WriteToStream(output);
				output.Seek(0, SeekOrigin.Begin);

				byte[] data;
				if(compressed)
				{
					using(MemoryStream input = new MemoryStream()) 
					{
						using(GZipStream zipped = new GZipStream(input, CompressionMode.Compress, true))
						{
							output.CopyTo(zipped);
						}
						data = input.ToArray();
					}
				}
				else
				{
					data = output.ToArray();
				}
				File.WriteAllBytes(filename, data);
			}
		}
		//*****************
		// Public Static Methods
		//*****************
		// INTERFACE
		/// <summary>
		/// Loads an NBT File From disk and parses it to the tags.
		/// </summary>
		/// <param name="filename">The filename of the File to load and parse from the disk.</param>
		/// <returns>A fully parsed and created NBTFile reference containing its Tree structure of NBTTags.</returns>
		public static NBTFile OpenFile(string filename)
		{
			return OpenFile(filename, true);
		}
		/// <summary>
		/// Loads an NBT File From disk and parses it to the tags.
		/// </summary>
		/// <param name="filename">The filename of the File to load and parse from the disk.</param>
		/// <param name="isCompressed">Gets or sets a boolean value indicating if the NBTFile was compressed using standard GZIP compression.</param>
		/// <returns>A fully parsed and created NBTFile reference containing its Tree structure of NBTTags.</returns>
		public static NBTFile OpenFile(string filename, bool isCompressed)
		{
			if (!File.Exists(filename))
			{
				throw new ArgumentException(string.Format("The file '{0}' does not exist.", filename), "filename");
			}
			return new NBTFile(filename, isCompressed);
		}
		/// <summary>
		/// Reads a byte from the provided memory stream.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <returns>A byte value read from the memory stream.</returns>
		internal static byte ReadByte(MemoryStream stream)
		{
			byte[] read = new byte[1];

			// Read the first byte
			stream.Read(read, 0, read.Length);

			if (BitConverter.IsLittleEndian)
			{
				// Expected Byte Format: [0x00] Big-Endian
				Array.Reverse(read);
			}
			return read[0];
		}
		/// <summary>
		/// Reads a byte array from the provided memory stream.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <returns>A byte array read from the memory stream.</returns>
		internal static byte[] ReadByteArray(MemoryStream stream)
		{
			int size = ReadInt(stream);
			EnsureAvailable(stream, size);
			byte[] data = new byte[size];

			stream.Read(data, 0, data.Length);
			return data;
		}
		/// <summary>
		/// Reads a double from the provided memory stream.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <returns>A double value read from the memory stream.</returns>
		internal static double ReadDouble(MemoryStream stream)
		{
			byte[] readDouble = new byte[8];

			// Read 8 bytes from the stream for the double.
			stream.Read(readDouble, 0, readDouble.Length);

			if (BitConverter.IsLittleEndian)
			{
				// Expected Double Format: [0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00] Big-Endian
				Array.Reverse(readDouble);
			}
			return BitConverter.ToDouble(readDouble, 0);
		}
		/// <summary>
		/// Reads a float from the provided memory stream.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <returns>A float value read from the memory stream.</returns>
		internal static float ReadFloat(MemoryStream stream)
		{
			byte[] readFloat = new byte[4];
			stream.Read(readFloat, 0, readFloat.Length);

			if (BitConverter.IsLittleEndian)
			{
				// Expected Float Format: [0x00, 0x00, 0x00, 0x00] Big-Endian
				Array.Reverse(readFloat);
			}
			return BitConverter.ToSingle(readFloat, 0);
		}
		/// <summary>
		/// Reads an integer from the provided memory stream.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <returns>An integer value read from the memory stream.</returns>
		internal static int ReadInt(MemoryStream stream)
		{
			byte[] readInt = new byte[4];
			stream.Read(readInt, 0, readInt.Length);

			if (BitConverter.IsLittleEndian)
			{
				// Expected Integer Format: [0x00, 0x00, 0x00, 0x00] Big-Endian
				Array.Reverse(readInt);
			}
			return BitConverter.ToInt32(readInt, 0);
		}
		/// <summary>
		/// Reads a long from the provided memory stream.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <returns>A long value read from the memory stream.</returns>
		internal static long ReadLong(MemoryStream stream)
		{
			byte[] readBytes = new byte[8];
			stream.Read(readBytes, 0, readBytes.Length);

			if (BitConverter.IsLittleEndian)
			{
				// Expected Long Format: [0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00] Big-Endian
				Array.Reverse(readBytes);
			}
			return BitConverter.ToInt64(readBytes, 0);
		}
		/// <summary>
		/// Reads a short value from the memory stream buffer.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <returns>A short value read from the memory stream.</returns>
		internal static short ReadShort(MemoryStream stream)
		{
			byte[] shortArray = new byte[2];

			// Read a short (2bytes) from the stream buffer.
			stream.Read(shortArray, 0, shortArray.Length);

			if (BitConverter.IsLittleEndian)
			{
				// Expected Short Format: [0x00, 0x00] Big-Endian
				Array.Reverse(shortArray);
			}
			return BitConverter.ToInt16(shortArray, 0);
		}
		/// <summary>
		/// Reads a string value from the memory stream buffer.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <returns>A string value read from the memory stream.</returns>
		internal static string ReadString(MemoryStream stream)
		{
			int length = (ushort)ReadShort(stream);
			EnsureAvailable(stream, length);
			byte[] outputString = new byte[length];

			stream.Read(outputString, 0, length);

			return Encoding.UTF8.GetString(outputString);
		}
		/// <summary>
		/// Reads a string value from the memory stream buffer.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <param name="length">The number of bytes to read for the string.</param>
		/// <returns>A string value read from the memory stream.</returns>
		internal static string ReadString(MemoryStream stream, int length)
		{
			EnsureAvailable(stream, length);
			byte[] outputString = new byte[length];

			stream.Read(outputString, 0, length);

			return Encoding.UTF8.GetString(outputString);
		}
		/// <summary>
		/// Verifies that a length read from the stream is not negative and does not exceed the remaining data.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to read contents from.</param>
		/// <param name="length">The length read from the stream.</param>
		internal static void EnsureAvailable(MemoryStream stream, long length)
		{
			if (length < 0 || length > stream.Length - stream.Position)
			{
				throw new InvalidDataException("Read invalid length for the remaining Tag Data.");
			}
		}
		/// <summary>
		/// Writes a byte value to the memory stream buffer.
		/// </summary>
		/// <param name="stream">A buffer stream in memory to write contents to.</param>
		/// <param name="data">A byte value to write to the stream.</param>
		internal static void WriteByte(MemoryStream stream, byte data)
		{
			stream.WriteByte(data);
		}
		/// <summary>
		/// Writes a byte array to the memory stream buffer.
		/// </summary>
		/// <param name="stream">A buffer stream in memory to write contents to.</param>
		/// <param name="data">A byte array to write to the stream.</param>
		internal static void WriteByteArray(MemoryStream stream, byte[] data)
		{
			WriteInt(stream, data.Length);
			stream.Write(data, 0, data.Length);
		}
		/// <summary>
		/// Writes a double value to the memory stream buffer.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to write contents from.</param>
		/// <param name="data">A double value to write to the stream.</param>
		internal static void WriteDouble(MemoryStream stream, double data)
		{
			byte[] byteArray = BitConverter.GetBytes(data);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(byteArray);
			}
			stream.Write(byteArray, 0, byteArray.Length);
		}
		/// <summary>
		/// Writes a float value to the memory stream buffer.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to write contents from.</param>
		/// <param name="data">A float value to write to the stream.</param>
		internal static void WriteFloat(MemoryStream stream, float data)
		{
			byte[] byteArray = BitConverter.GetBytes(data);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(byteArray);
			}
			stream.Write(byteArray, 0, byteArray.Length);
		}
		/// <summary>
		/// Writes an integer to the memory stream buffer.
		/// </summary>
		/// <param name="stream">Tan buffer stream in memory to write contents from.</param>
		/// <param name="data">An integer value to write to the stream.</param>
		internal static void WriteInt(MemoryStream stream, int data)
		{
			byte[] byteArray = BitConverter.GetBytes(data);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(byteArray);
			}
			stream.Write(byteArray, 0, byteArray.Length);
		}
		/// <summary>
		/// Writes a long value to the memory stream buffer.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to write contents from.</param>
		/// <param name="data">A long value to write to the stream.</param>
		internal static void WriteLong(MemoryStream stream, long data)
		{
			byte[] byteArray = BitConverter.GetBytes(data);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(byteArray);
			}
			stream.Write(byteArray, 0, byteArray.Length);
		}
		/// <summary>
		/// Writes a short value to the memory stream buffer.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to write contents from.</param>
		/// <param name="data">A short value to write to the stream.</param>
		internal static void WriteShort(MemoryStream stream, short data)
		{
			byte[] byteArray = BitConverter.GetBytes(data);
			if (BitConverter.IsLittleEndian)
			{
				Array.Reverse(byteArray);
			}
			stream.Write(byteArray, 0, byteArray.Length);
		}
		/// <summary>
		/// Writes a string value to the memory stream buffer.
		/// </summary>
		/// <param name="stream">An buffer stream in memory to write contents from.</param>
		/// <param name="data">A string value to write to the stream.</param>
		internal static void WriteString(MemoryStream stream, string data)
		{
			byte[] byteArray = Encoding.UTF8.GetBytes(data);
			WriteShort(stream, (short)byteArray.Length);
			if (byteArray.Length > 0)
			{
				stream.Write(byteArray, 0, byteArray.Length);
			}
		}
	}
}
