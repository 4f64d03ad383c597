/*
 * String tag with the same stream layout and read order as the integer tag, storing text that
 * defaults to null when no value is given.
 */
using System;
using System.IO;

namespace Black.NBT
{
  public class TagString : Tag, ICloneable
  {
    private string _value;
    public string Value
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

    public TagString(string name) : this (name,null)
    { }

    public TagString(string name, string value) : base(name)
    {
      TagType = TagType.String;
      Value = value;
    }

    internal override void WriteToStream(MemoryStream stream, bool fromList)
    {
      if (!fromList)
      {
        stream.WriteByte((byte)TagType);
        NBTFile.WriteString(stream, Name);
      }

      NBTFile.WriteString(stream, Value);
    }

    public static TagString Read(MemoryStream stream)
    {
      return Read(stream, true);
    }

    /// <summary>
    /// Reads the name before the value, the order WriteToStream writes them after the type byte;
    /// with withName false the tag gets an empty name.
    /// </summary>
    public static TagString Read(MemoryStream stream, bool withName)
    {
      string name = string.Empty;

      if (withName)
      {
        name = ReadName(stream);
      }

      return new TagString(name)
        {Value = NBTFile.ReadString(stream)};
    }

    object ICloneable.Clone()
    {
      return Clone();
    }

    public virtual TagString Clone()
    {
      // The copy shares the value string, which cannot change in place, so setting Value on the
      // clone leaves the original unchanged.
      TagString tag = MemberwiseClone() as TagString;
      return tag;
    }
  }
}
