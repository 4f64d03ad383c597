/*
 * Wraps a server folder entry for binding, passing Directory and Name through to the model and
 * notifying on change. Edits here never mark the save as modified, and GetData returns the same
 * model instance these setters edit.
 */
using Black.Minecraft.Editor.ViewModels.Core;

namespace Black.Minecraft.Editor.ViewModels.DataModels
{
	public class ServerDefinitionDataModel : BaseViewModel
	{
		#region Variables

		Models.ServerDefinition _data;

		#endregion Variables

		#region Constructors

		public ServerDefinitionDataModel() : this(new Models.ServerDefinition()) { }

		public ServerDefinitionDataModel(Models.ServerDefinition data)
		{
			_data = data;
		}

		#endregion Constructors

		#region Properties

		public string Directory
		{
			get
			{
				return this._data.Directory;
			}

			set
			{
				if (this._data.Directory != value)
				{
					this._data.Directory = value;
					OnPropertyChanged("Directory");
				}
			}
		}

		public string Name
		{
			get
			{
				return this._data.Name;
			}

			set
			{
				if (this._data.Name != value)
				{
					this._data.Name = value;
					OnPropertyChanged("Name");
				}
			}
		}

		#endregion Properties

		#region Functions

		public Models.ServerDefinition GetData()
		{
			return _data;
		}

		#endregion Functions
	}
}
