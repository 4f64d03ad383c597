/*
 * Prints the tag tree of a gzip NBT file, one tag a line indented by depth, and with a second
 * argument saves a copy of it there.
 */
using System;
using Black.NBT;

namespace Black.NBT.Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("Usage: FILE [OUT]");
				return 2;
			}

			try
			{
				NBTFile file = NBTFile.OpenFile(args[0]);
				Print(file.Root, 0);
				if (args.Length > 1)
				{
					file.SaveAs(args[1]);
				}
				return 0;
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine(ex.Message);
				return 1;
			}
		}

		private static void Print(Tag tag, int depth)
		{
			object value = tag.GetType().GetProperty("Value")?.GetValue(tag);
			if (value is byte[] bytes)
			{
				value = bytes.Length + " bytes";
			}
			Console.WriteLine("{0}{1} '{2}' {3}", new string(' ', depth * 2), tag.TagType, tag.Name, value);

			if (tag is ITagHierarchicalData parent)
			{
				foreach (Tag child in parent.Items)
				{
					Print(child, depth + 1);
				}
			}
		}
	}
}
