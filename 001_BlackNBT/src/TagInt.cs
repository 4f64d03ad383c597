/*
 * Integer tag that writes its type byte, name and value to a stream, reads back the name and value
 * from a stream already positioned past the type byte, and makes shallow copies of itself.
 */
using System;
using System.IO;

namespace Black.NBT
{
  public class TagInt : Tag, ICloneable
  {
    private int _value;
    public int Value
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

    public TagInt(string name) : this(name, 0)
    { }

    public TagInt(string name, int value) : base(name)
    {
      TagType = TagType.Int;
      Value = value;
    }

    /// <summary>
    /// Passing false, as the base single-argument overload does, writes the type byte and name
    /// before the value.
    /// </summary>
    internal override void WriteToStream(MemoryStream stream, bool fromList)
    {
      if (!fromList)
      {
        stream.WriteByte((byte)TagType);
        NBTFile.WriteString(stream, Name);
      }

      NBTFile.WriteInt(stream, Value);
    }

    public static TagInt Read(MemoryStream stream)
    {
      return Read(stream, true);
    }

    public static TagInt Read(MemoryStream stream, bool withName)
    {
      string name = string.Empty;

      if (withName)
      {
        name = ReadName(stream);
      }

      return new TagInt(name)
        {Value = NBTFile.ReadInt(stream)};
    }

    object ICloneable.Clone()
    {
      return Clone();
    }

    public virtual TagInt Clone()
    {
      // Tag's MemberwiseClone leaves out the PropertyChanged subscribers, so the clone starts with
      // none.
      TagInt tag = MemberwiseClone() as TagInt;
      return tag;
    }
  }
}
