using System.Collections.ObjectModel;

namespace Black.NBT
{
	/// <summary>
	/// An interface abstracting a hierarchical collection of tag objects.
	/// </summary>
	public interface ITagHierarchicalData
	{
		/// <summary>
		/// Gets the number of tags currently contained in the collection.
		/// </summary>
		int Count { get; }
		/// <summary>
		/// Gets the collection of stored tag objects.
		/// </summary>
		ObservableCollection<Tag> Items { get; }
	}
}
