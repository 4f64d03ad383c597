/*
 * Checks the NBT library end to end on files built byte by byte with NbtBytes: reading every tag
 * type from gzip and raw files, saving in both forms and reopening to an equal tree, the compound
 * and list indexers, deep cloning and change notification, and the errors for bad data and a
 * missing file. EveryType builds the shared sample, Dump turns a tree into one string that can be
 * compared, and Numbers pulls the int values out of the "numbers" list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Black.NBT;
using Xunit;

namespace Black.NBT.Tests
{
	public class NBTFileTests
	{
		/// <summary>
		/// Eleven tags under "root": one of each scalar, array and string type, an empty list, a
		/// 20-int list and a nested compound, which is the 11 the read test expects.
		/// </summary>
		private static NbtBytes EveryType()
		{
			return new NbtBytes().Head(TagType.Compound, "root")
				.Head(TagType.Byte, "byte").Raw(0xFE)
				.Head(TagType.Short, "short").Short(-2)
				.Head(TagType.Int, "int").Int(0x01020304)
				.Head(TagType.Long, "long").Long(-5000000000L)
				.Head(TagType.Float, "float").Float(1.5f)
				.Head(TagType.Double, "double").Double(-2.25)
				.Head(TagType.ByteArray, "bytes").Int(3).Raw(1, 2, 3)
				.Head(TagType.String, "string").Str("héllo")
				.Head(TagType.List, "empty").Raw((byte)TagType.End).Int(0)
				.Numbers(20)
				.Head(TagType.Compound, "nested").Head(TagType.Int, "inner").Int(7).End()
				.End();
		}

		/// <summary>Describes a tree with each compound's entries in name order.</summary>
		private static string Dump(Tag tag)
		{
			var list = tag as TagList;
			var compound = tag as TagCompound;
			object value = tag.GetType().GetProperty("Value")?.GetValue(tag);
			// Lists add their element type and keep their order, but compound entries are sorted
			// by name, so two trees match even if a save reorders a compound's entries.
			string children = list != null ? list.Type + ":" + string.Join(",", list.Items.Select(Dump))
				: compound != null ? string.Join(",", compound.Items.OrderBy(p => p.Name).Select(Dump)) : "";
			// Byte arrays are joined with dots, since formatting the array itself would print only
			// its type name and hide its contents.
			return $"{tag.TagType} {tag.Name}={(value is byte[] b ? string.Join(".", b) : value)}[{children}]";
		}

		private static List<int> Numbers(NBTFile file)
		{
			return ((TagList)file.Root["numbers"]).Items.Select(p => ((TagInt)p).Value).ToList();
		}

		[Fact]
		public void OpenFile_ReadsEveryTagTypeFromGzipAndRawFiles()
		{
			NbtBytes bytes = EveryType();
			// The same bytes are read once gzipped through the default OpenFile and once
			// uncompressed with false, and both must give the same tree.
			foreach (NBTFile file in new[] { NBTFile.OpenFile(bytes.ToFile(true)), NBTFile.OpenFile(bytes.ToFile(false), false) })
			{
				TagCompound root = file.Root;
				Assert.Equal("root", root.Name);
				Assert.Equal(11, root.Count);
				// A byte tag must read 0xFE back as 254, not as -2.
				Assert.Equal(0xFE, ((TagByte)root["byte"]).Value);
				Assert.Equal(-2, ((TagShort)root["short"]).Value);
				Assert.Equal(0x01020304, ((TagInt)root["int"]).Value);
				Assert.Equal(-5000000000L, ((TagLong)root["long"]).Value);
				Assert.Equal(1.5f, ((TagFloat)root["float"]).Value);
				Assert.Equal(-2.25, ((TagDouble)root["double"]).Value);
				Assert.Equal(new byte[] { 1, 2, 3 }, ((TagByteArray)root["bytes"]).Value);
				Assert.Equal("héllo", ((TagString)root["string"]).Value);
				Assert.Equal(0, ((TagList)root["empty"]).Count);
				Assert.Equal(TagType.Int, ((TagList)root["numbers"]).Type);
				Assert.Equal(Enumerable.Range(0, 20), Numbers(file));
				Assert.Equal(7, ((TagInt)((TagCompound)root["nested"])["inner"]).Value);
			}
		}

		[Fact]
		public void Save_WritesFilesThatOpenToTheSameTree()
		{
			string raw = new NbtBytes().Head(TagType.Compound, "").Numbers(40).End().ToFile(false);
			NBTFile list = NBTFile.OpenFile(raw, false);
			Assert.Equal(Enumerable.Range(0, 40), Numbers(list));

			string path = EveryType().ToFile(true);
			NBTFile file = NBTFile.OpenFile(path);
			string expected = Dump(file.Root);
			string copy = Path.GetTempFileName();

			// Save and SaveAs each run in both formats, and each result is reopened in the format
			// just written and compared with the first Dump; Save(false) rewrites the gzip file
			// raw, so it must be reopened with false.
			file.Save();
			Assert.Equal(expected, Dump(NBTFile.OpenFile(path).Root));
			file.Save(false);
			Assert.Equal(expected, Dump(NBTFile.OpenFile(path, false).Root));
			file.SaveAs(copy);
			Assert.Equal(expected, Dump(NBTFile.OpenFile(copy).Root));
			file.SaveAs(copy, false);
			Assert.Equal(expected, Dump(NBTFile.OpenFile(copy, false).Root));

			list.Save(false);
			Assert.Equal(Enumerable.Range(0, 40), Numbers(NBTFile.OpenFile(raw, false)));
		}

		[Fact]
		public void Tree_FindsSetsClonesAndNotifies()
		{
			TagCompound root = NBTFile.OpenFile(EveryType().ToFile(true)).Root;
			Tag byName = root["int"];
			Assert.Same(byName, root[root.Items.IndexOf(byName)]);
			Assert.Null(root["missing"]);
			Assert.True(root.Contains("int"));
			Assert.False(root.Contains("missing"));
			Assert.True(root.Contains<TagInt>("int"));
			Assert.False(root.Contains<TagLong>("int"));
			Assert.True(root.Contains("int", TagType.Int));
			Assert.False(root.Contains("int", TagType.Short));

			// The name setter only replaces an existing entry; a name that isn't present throws
			// ArgumentException instead of adding one.
			root["int"] = new TagInt("int", 5);
			Assert.Equal(5, ((TagInt)root["int"]).Value);
			Assert.Throws<ArgumentException>(() => root["missing"] = new TagInt("missing"));
			Assert.Throws<IndexOutOfRangeException>(() => root[root.Count]);
			Assert.Throws<IndexOutOfRangeException>(() => ((TagList)root["numbers"])[-1]);

			// Every edit below goes to a clone: deep inside it, to its entries, to a list's items
			// and to a byte array's contents; root must Dump the same afterwards, so a clone
			// shares no tags or arrays with it.
			string before = Dump(root);
			TagCompound clone = root.Clone();
			((TagInt)((TagCompound)clone["nested"])["inner"]).Value = 99;
			clone.Items.Remove(clone["byte"]);
			TagList listClone = ((TagList)root["numbers"]).Clone();
			((TagInt)listClone[0]).Value = 99;
			listClone.Items.Clear();
			((TagByteArray)root["bytes"]).Clone().Value[0] = 9;
			Assert.Equal(before, Dump(root));

			var changes = new List<string>();
			TagString text = (TagString)root["string"];
			text.PropertyChanged += (sender, e) => changes.Add(e.PropertyName);
			// Setting the same value a second time raises no second PropertyChanged.
			text.Value = "other";
			text.Value = "other";
			Assert.Equal(new[] { "Value" }, changes);
		}

		[Theory]
		[InlineData("0A00000800056162")] // a string's length past the end of the data
		[InlineData("0A0000070001610000001001")] // a byte array's length past the end of the data
		[InlineData("0A00000D000161")] // an unknown tag type
		[InlineData("0100016101")] // a file that doesn't start with a compound
		public void OpenFile_RejectsInvalidData(string hex)
		{
			// Each case is written raw, so it is opened with false, and it must fail with
			// InvalidDataException and not with another exception.
			string path = new NbtBytes().Raw(Convert.FromHexString(hex)).ToFile(false);
			Assert.Throws<InvalidDataException>(() => NBTFile.OpenFile(path, false));
		}

		[Fact]
		public void OpenFile_RejectsAMissingFile()
		{
			Assert.Throws<ArgumentException>(() => NBTFile.OpenFile(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".dat")));
		}
	}
}
