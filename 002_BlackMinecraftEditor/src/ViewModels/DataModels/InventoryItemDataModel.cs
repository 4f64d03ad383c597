/*
 * Wraps one inventory slot's tag compound for binding, reading and writing the id, Damage, Count
 * and Slot tags in place. Edits that reach the save raise notifications and set
 * MainViewModel.Instance.IsModified. The item definition is looked up when the wrapper is built
 * and whenever the slot changes. Choosing a new definition pushes its id, damage and stack limit
 * back through the same setters.
 */
using Black.Minecraft.Editor.ViewModels.Core;
using Black.NBT;
using System.Linq;

namespace Black.Minecraft.Editor.ViewModels.DataModels
{
	public class InventoryItemDataModel : BaseViewModel
	{
		#region Variables

		private bool _isSelected;

		private ItemDataModel _itemDef;

		/// <summary>
		/// Edited in place; it must hold TagShort "id" and "Damage" and TagByte "Count" and "Slot",
		/// or the getters throw.
		/// </summary>
		private TagCompound _data;

		#endregion Variables

		#region Properties

		public byte Count
		{
			get { return (_data["Count"] as TagByte).Value; }
			set
			{
				if ((_data["Count"] as TagByte).Value != value)
				{
					(_data["Count"] as TagByte).Value = value;
					OnPropertyChanged("Count");
					// IsNotSingle is derived from Count, so its bindings are refreshed here too.
					OnPropertyChanged("IsNotSingle");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public short Damage
		{
			get { return (_data["Damage"] as TagShort).Value; }
			set
			{
				if ((_data["Damage"] as TagShort).Value != value)
				{
					(_data["Damage"] as TagShort).Value = value;
					OnPropertyChanged("Damage");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public ItemDataModel Definition
		{
			get { return _itemDef; }
			set
			{
				if (_itemDef != value)
				{
					_itemDef = value;
					OnPropertyChanged("Definition");
					// VerifyItem writes through the ID, Damage and Count setters, so each changed
					// tag raises its own notification.
					VerifyItem();
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public short ID
		{
			get { return (_data["id"] as TagShort).Value; }
			set
			{
				if ((_data["id"] as TagShort).Value != value)
				{
					(_data["id"] as TagShort).Value = value;
					OnPropertyChanged("ID");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		/// <summary>
		/// A slot built empty has id -1, so this stays false until an item is chosen.
		/// </summary>
		public bool IsNotChunk { get { return ID > 0; } }

		public bool IsSelected
		{
			get { return _isSelected; }
			set
			{
				if (_isSelected != value)
				{
					_isSelected = value;
					OnPropertyChanged("IsSelected");
				}
			}
		}

		public bool IsNotSingle { get { return Count > 1; } }

		/// <summary>
		/// Get or set the slot used for this item
		/// </summary>
		public SlotsEnum Slot
		{
			get { return (SlotsEnum)(_data["Slot"] as TagByte).Value; }
			set
			{
				if ((_data["Slot"] as TagByte).Value != (byte)value)
				{
					(_data["Slot"] as TagByte).Value = (byte)value;
					OnPropertyChanged("Slot");
					// A different slot can hold a different item, so the definition is looked up
					// again.
					GetItemDefinition();
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		#endregion Properties

		#region Constructors

		public InventoryItemDataModel(SlotsEnum slot)
		{
			_data = CreateItemTag(-1, 0, slot);
			GetItemDefinition();
		}

		public InventoryItemDataModel(TagCompound data)
		{
			_data = data;
			GetItemDefinition();
		}

		#endregion Constructors

		#region Functions

		public TagCompound GetData()
		{
			return _data;
		}

		private void GetItemDefinition()
		{
			// Matches on id, then either a repairable definition with any damage or one whose
			// damage equals the stored damage; the first match in source order wins.
			_itemDef = MainViewModel.Instance.ItemsDefinitionSource.Where(p => p.Id == ID && p.CanRepair == true || p.Id == ID && p.Damage == Damage).FirstOrDefault();

			// Unknown ids get a custom placeholder, so the definition is never null after lookup.
			if (_itemDef == null)
			{
				_itemDef = new ItemDataModel(new Editor.Models.Item()
				{
					CanEnchant = false,
					CanRepair = false,
					Custom = true,
					Damage = Damage,
					Id = ID,
					MaxStack = 64,
					Name = "Unkhown " + ID.ToString()
				});
			}

			// _itemDef is set directly rather than through Definition, so loading neither runs
			// VerifyItem nor marks the save modified.
			OnPropertyChanged("Definition");
		}

		private void VerifyItem()
		{
			ID = _itemDef.Id;
			Damage = _itemDef.CanRepair ? (short)0 : _itemDef.Damage;
			// Clamps to the stack limit, e.g. 40 with MaxStack 16 becomes 16; smaller counts are
			// kept.
			Count = Count > _itemDef.MaxStack ? _itemDef.MaxStack : Count;
		}

		public static TagCompound CreateItemTag(short id, short damage, SlotsEnum slot)
		{
			TagCompound info = new TagCompound(string.Empty);
			info.Items.Add(new TagShort("id") { Value = id });
			info.Items.Add(new TagShort("Damage") { Value = damage });
			info.Items.Add(new TagByte("Count") { Value = 1 });
			info.Items.Add(new TagByte("Slot") { Value = (byte)slot });
			return info;
		}

		#endregion Functions
	}
}
