/*
 * Wraps the player's Inventory list as one InventoryItemDataModel per SlotsEnum slot, in enum
 * order: the list's compound whose Slot byte names it, or a new empty slot. It keeps the list in
 * step with the slots, so that saving writes what is shown: a slot whose id becomes positive adds
 * its compound to the list, and one whose id goes back to -1 removes it. Compounds for slots
 * outside SlotsEnum stay in the list untouched.
 */
using Black.Minecraft.Editor.ViewModels.Core;
using Black.NBT;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Black.Minecraft.Editor.ViewModels.DataModels
{
	public class InventoryDataModel : BaseViewModel
	{
		#region Variables

		private TagList _data;

		private ObservableCollection<InventoryItemDataModel> _items;

		#endregion Variables

		#region Properties

		public ObservableCollection<InventoryItemDataModel> Items { get { return _items; } }

		#endregion Properties

		#region Constructors

		public InventoryDataModel(TagList data)
		{
			_data = data;
			_items = new ObservableCollection<InventoryItemDataModel>();
			foreach (SlotsEnum slot in Enum.GetValues(typeof(SlotsEnum)))
			{
				TagCompound tag = _data.Items.OfType<TagCompound>().FirstOrDefault(p => p["Slot"] is TagByte && ((TagByte)p["Slot"]).Value == (byte)slot);
				InventoryItemDataModel item = tag != null ? new InventoryItemDataModel(tag) : new InventoryItemDataModel(slot);
				item.PropertyChanged += OnItemPropertyChanged;
				_items.Add(item);
			}
		}

		#endregion Constructors

		#region Functions

		public TagList GetData()
		{
			return _data;
		}

		private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName != "ID")
				return;

			InventoryItemDataModel item = (InventoryItemDataModel)sender;
			TagCompound tag = item.GetData();
			if (item.IsNotChunk)
			{
				if (!_data.Items.Contains(tag))
				{
					// An empty list may be typed End; it now holds compounds.
					_data.Type = TagType.Compound;
					_data.Items.Add(tag);
				}
			}
			else
			{
				_data.Items.Remove(tag);
			}
		}

		#endregion Functions
	}
}
