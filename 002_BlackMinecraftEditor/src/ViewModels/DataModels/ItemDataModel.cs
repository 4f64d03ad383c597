/*
 * Wraps an item definition model for binding, passing each property through to it and raising a
 * notification when a value differs. The icon path is chosen once in the constructor from the id,
 * damage and Custom flag. Unlike the inventory wrapper, its setters never mark the save as
 * modified.
 */
using Black.Minecraft.Editor.ViewModels.Core;
using System;

namespace Black.Minecraft.Editor.ViewModels.DataModels
{
	public class ItemDataModel : BaseViewModel
	{
		#region Variables

		private Uri _image;

		private Models.Item _data;

		#endregion Variables

		#region Properties

		public bool CanEnchant
		{
			get { return _data.CanEnchant; }
			set
			{
				if (_data.CanEnchant != value)
				{
					_data.CanEnchant = value;
					OnPropertyChanged("CanEnchant");
				}
			}
		}

		public bool CanRepair
		{
			get { return _data.CanRepair; }
			set
			{
				if (_data.CanRepair != value)
				{
					_data.CanRepair = value;
					OnPropertyChanged("CanRepair");
				}
			}
		}

		public short Damage
		{
			get { return _data.Damage; }
			set
			{
				if (_data.Damage != value)
				{
					_data.Damage = value;
					OnPropertyChanged("Damage");
				}
			}
		}

		public EquipmentType EquipmentType { get { return (EquipmentType)_data.EquipmentType; } }

		public bool HaveImage { get { return _image != null; } }

		public short Id
		{
			get { return _data.Id; }
			set
			{
				if (_data.Id != value)
				{
					_data.Id = value;
					OnPropertyChanged("Id");
				}
			}
		}

		public Uri Image { get { return _image; } }

		public byte MaxStack { get { return _data.MaxStack; } set { if (_data.MaxStack != value) { _data.MaxStack = value; OnPropertyChanged("MaxStack"); } } }

		public string Name { get { return _data.Name; } set { if (_data.Name != value) { _data.Name = value; OnPropertyChanged("Name"); } } }

		#endregion Properties

		#region Constructors

		public ItemDataModel(Models.Item data)
		{
			_data = data;
			_image = new Uri("/Assets/Empty.png", UriKind.RelativeOrAbsolute);

			// Id -1 keeps the empty icon. A known item with Damage above 0 gets a variant icon,
			// e.g. id 35 with damage 14 gives /Assets/Icons/35-14.png, while damage 0 or below
			// gives /Assets/Icons/35.png; custom items get the generic unknown icon.
			if (data.Id == -1) { return; }
			else if (!_data.Custom)
			{
				if (_data.Damage > 0) { _image = new Uri(string.Format("/Assets/Icons/{0}-{1}.png", data.Id, data.Damage), UriKind.RelativeOrAbsolute); }
				else { _image = new Uri(string.Format("/Assets/Icons/{0}.png", data.Id), UriKind.RelativeOrAbsolute); }
			}
			else { _image = new Uri("/Assets/Unkhown.png", UriKind.RelativeOrAbsolute); }
		}

		#endregion Constructors

		#region Functions

		public Models.Item GetData()
		{
			return _data;
		}

		#endregion Functions
	}
}
