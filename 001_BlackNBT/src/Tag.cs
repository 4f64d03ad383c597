/*
 * Abstract base for named tags: it holds the name and tag type, raises PropertyChanged when the
 * name changes, and offers name reading plus a default write path that subclasses override to
 * write themselves with or without their type byte and name.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;


namespace Black.NBT
{
  public abstract class Tag : IComparable<Tag>, INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    private string _name;

    public string Name
    {
      get { return _name; }
      set
      {
        if (_name != value)
        {
          _name = value;
          OnPropertyChanged("Name");
        }
      }
    }
    public TagType TagType { get; protected set; }

    public Tag(string name)
    {
      Name = name;
      TagType = TagType.Unknown;
    }

    /// <summary>
    /// Orders tags by TagType alone, so two tags of the same type compare equal whatever their
    /// names.
    /// </summary>
    public int CompareTo(Tag other)
    {
      return TagType.CompareTo(other.TagType);
    }

    internal void WriteToStream(MemoryStream stream)
    {
      WriteToStream(stream, false);
    }

    internal virtual void WriteToStream(MemoryStream stream, bool fromList)
    {
    }

    protected void OnPropertyChanged([CallerMemberName] string name = null)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(name));
      }
    }

    /// <summary>
    /// Copies this tag's fields into a new tag, without the PropertyChanged subscribers, so a
    /// clone doesn't notify the original's listeners.
    /// </summary>
    protected new object MemberwiseClone()
    {
      Tag clone = (Tag)base.MemberwiseClone();
      clone.PropertyChanged = null;
      return clone;
    }

    public static string ReadName(MemoryStream stream)
    {
      return NBTFile.ReadString(stream);
    }
  }
}
