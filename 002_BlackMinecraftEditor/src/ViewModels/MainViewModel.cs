/*
 * Backs the editor's main window: it opens one NBT save file at a time, splits it into game,
 * player and inventory models, and writes it back with an optional backup copy. Commands built in
 * OnInitializeCommand drive everything, and open, close and save all go through
 * VerifyPendingChange so unsaved edits get a prompt first. OpenFile and CloseFile keep
 * _currentFile, the menu flags, IsOpen and the window title in step. Separately, the item
 * catalogue is filtered by search text, local saves and the server list are read at start-up, and
 * popups are shown by swapping Popup and PopupState.
 */
using Black.Minecraft.Editor.Models;
using Black.Minecraft.Editor.ViewModels.Core;
using Black.Minecraft.Editor.ViewModels.DataModels;
using Black.NBT;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Black.Minecraft.Editor.ViewModels
{
	public class MainViewModel : BaseViewModel
	{

		#region Fields

		/// <summary>
		/// Root of local worlds under the roaming application-data folder; LoadLocalSaves only
		/// lists subfolders here that hold a level.dat.
		/// </summary>
		private static readonly string LOCAL_SAVE_PATH = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\.minecraft\\saves";
		/// <summary>
		/// Shared instance; building it runs the constructor, so options, items, local saves and
		/// servers are read when the type is first used.
		/// </summary>
		public static readonly MainViewModel Instance = new MainViewModel();

		private bool _isModified;

		private bool _menuCloseEnable;

		private bool _menuOpenSaveEnable;

		private bool _menuSaveEnable;

		private bool _menuSaveAsEnable;

		private bool _isOpen;

		private bool _isServerGame;

		private string _title;

		private string _search;

		private string _popupState;

		/// <summary>
		/// The open file, or null when nothing is open; RefreshTitle, the save commands and
		/// VerifyPendingChange all check it first.
		/// </summary>
		private NBTFile _currentFile;

		private BaseViewModel _popup;

		private OptionsDataModel _options;

		private InventoryDataModel _inventory;

		private PlayerInformationDataModel _playerInformation;

		private GameInformationViewModel _gameInformation;

		/// <summary>
		/// Full item catalogue, filled once by LoadItems; searches filter it into _itemsDefinition
		/// and never change it.
		/// </summary>
		private List<ItemDataModel> _itemsDefinitionSource;

		/// <summary>
		/// The part of the catalogue currently shown; replaced by a new collection on every search.
		/// </summary>
		private ReadOnlyCollection<ItemDataModel> _itemsDefinition;

		private ObservableCollection<LocalSaveDataModel> _minecraftLocalSaves;

		private List<SoloGameType> _soloGameTypes;

		private List<ByteBinaryChoiceType> _byteBinaryChoices;

		private ObservableCollection<ServerDefinitionDataModel> _serverDefinitions;

		private RelayCommand _menuAboutCommand;

		private RelayCommand _menuCloseCommand;

		private RelayCommand _menuExitCommand;

		private RelayCommand _menuOpenCommand;

		private RelayCommand _menuSaveCommand;

		private RelayCommand _menuSaveAsCommand;

		private RelayCommand _menuOpenSaveCommand;

		private RelayCommand _menuOptionsCommand;

		private RelayCommand _clearSearchCommand;

		private RelayCommand _searchChangedCommand;

		private RelayCommand _popupCloseCommand;

		#endregion

		#region Properties

		public List<ByteBinaryChoiceType> ByteBinaryChoices { get { return _byteBinaryChoices; } }

		public ICommand ClearSearchCommand { get { return _clearSearchCommand; } }

		public GameInformationViewModel GameInformation
		{
			get { return _gameInformation; }
			set
			{
				if (_gameInformation != value)
				{
					_gameInformation = value;
					OnPropertyChanged("GameInformation");
				}
			}
		}

		public InventoryDataModel Inventory
		{
			get { return _inventory; }
			set
			{
				if (_inventory != value)
				{
					_inventory = value;
					OnPropertyChanged("Inventory");
				}
			}
		}

		public bool IsMenuCloseEnable
		{
			get { return _menuCloseEnable; }
			set
			{
				if (_menuCloseEnable != value)
				{
					_menuCloseEnable = value;
					OnPropertyChanged("IsMenuCloseEnable");
				}
			}
		}

		public bool IsMenuOpenSaveEnable
		{
			get { return _menuOpenSaveEnable; }
			set
			{
				if (_menuOpenSaveEnable != value)
				{
					_menuOpenSaveEnable = value;
					OnPropertyChanged("IsMenuOpenSaveEnable");
				}
			}
		}

		public bool IsMenuSaveEnable
		{
			get { return _menuSaveEnable; }
			set
			{
				if (_menuSaveEnable != value)
				{
					_menuSaveEnable = value;
					OnPropertyChanged("IsMenuSaveEnable");
				}
			}
		}

		public bool IsMenuSaveAsEnable
		{
			get { return _menuSaveAsEnable; }
			set
			{
				if (_menuSaveAsEnable != value)
				{
					_menuSaveAsEnable = value;
					OnPropertyChanged("IsMenuSaveAsEnable");
				}
			}
		}

		/// <summary>
		/// The setter refreshes the title even when the value is unchanged, so the "*" marker
		/// always matches the flag.
		/// </summary>
		public bool IsModified
		{
			get { return _isModified; }
			set
			{
				if (_isModified != value)
				{
					_isModified = value;
					OnPropertyChanged("IsModified");
				}

				RefreshTitle();
			}
		}

		public bool IsOpen
		{
			get { return _isOpen; }
			set
			{
				if (_isOpen != value)
				{
					_isOpen = value;
					OnPropertyChanged("IsOpen");
				}
			}
		}

		public bool IsServerGame
		{
			get { return _isServerGame; }
			set
			{
				if (_isServerGame != value)
				{
					_isServerGame = value;
					OnPropertyChanged("IsServerGame");
				}
			}
		}

		public ReadOnlyCollection<ItemDataModel> ItemsDefinition
		{
			get { return _itemsDefinition; }
			set
			{
				if (_itemsDefinition != value)
				{
					_itemsDefinition = value;
					OnPropertyChanged("ItemsDefinition");
				}
			}
		}

		public List<ItemDataModel> ItemsDefinitionSource
		{
			get { return _itemsDefinitionSource; }
			set
			{
				if (_itemsDefinitionSource != value)
				{
					_itemsDefinitionSource = value;
					OnPropertyChanged("ItemsDefinitionSource");
				}
			}
		}

		public ICommand MenuAboutCommand { get { return _menuAboutCommand; } }

		public ICommand MenuCloseCommand { get { return _menuCloseCommand; } }

		public ICommand MenuExitCommand { get { return _menuExitCommand; } }

		public ICommand MenuOpenCommand { get { return _menuOpenCommand; } }

		public ICommand MenuOpenSaveCommand { get { return _menuOpenSaveCommand; } }

		public ICommand MenuOptionsCommand { get { return _menuOptionsCommand; } }

		public ICommand MenuSaveCommand { get { return _menuSaveCommand; } }

		public ICommand MenuSaveAsCommand { get { return _menuSaveAsCommand; } }

		public ObservableCollection<LocalSaveDataModel> MinecraftLocalSaves { get { return _minecraftLocalSaves; } }

		public OptionsDataModel Options { get { return _options; } }

		public PlayerInformationDataModel PlayerInformation
		{
			get { return _playerInformation; }
			set
			{
				if (_playerInformation != value)
				{
					_playerInformation = value;
					OnPropertyChanged("PlayerInformation");
				}
			}
		}

		public BaseViewModel Popup
		{
			get { return _popup; }
			set
			{
				if (_popup != value)
				{
					_popup = value;
					OnPropertyChanged("Popup");
				}
			}
		}

		public ICommand PopupCloseCommand { get { return _popupCloseCommand; } }

		/// <summary>
		/// "Normal" means the popup is hidden and "Opened" means it is shown; ShowPopup and
		/// ClosePopup switch between these two strings.
		/// </summary>
		public string PopupState
		{
			get { return _popupState; }
			set
			{
				if (_popupState != value)
				{
					_popupState = value;
					OnPropertyChanged("PopupState");
				}
			}
		}

		public ICommand SearchChangedCommand { get { return _searchChangedCommand; } }

		public ObservableCollection<ServerDefinitionDataModel> ServerDefinitions
		{
			get { return _serverDefinitions; }
			set
			{
				if( _serverDefinitions != value)
				{
					_serverDefinitions = value;
					OnPropertyChanged("ServerDefinitions");
				}
			}
		}

		public List<SoloGameType> SoloGameTypes { get { return _soloGameTypes; } }

		public string Title
		{
			get { return _title; }
			set
			{
				if (_title != value)
				{
					_title = value;
					OnPropertyChanged("Title");
				}
			}
		}

		#endregion


		#region Constructor

		public MainViewModel()
		{
			// Backing fields are set directly because no view is bound yet while the constructor
			// runs.
			_isOpen = false;
			_isServerGame = false;
			_isModified = false;
			_menuCloseEnable = false;
			_menuSaveAsEnable = false;
			_menuSaveEnable = false;
			_menuOpenSaveEnable = false;
			_popupState = "Normal";

			// Options are loaded before the other start-up steps; OpenFile and Save read them
			// later for LastFile and BackupFile.
			_options = new OptionsDataModel(Models.Options.GetOptions());

			LoadItems();
			LoadLocalSaves();
			LoadServers();
			// No file is open yet, so the title is just the fixed prefix.
			RefreshTitle();

			// Choice lists for combo boxes, in display order: Survival then Creative, and No then
			// Yes.
			_soloGameTypes = new List<SoloGameType>();
			_soloGameTypes.Add(SoloGameType.Survival);
			_soloGameTypes.Add(SoloGameType.Creative);

			_byteBinaryChoices = new List<ByteBinaryChoiceType>();
			_byteBinaryChoices.Add(ByteBinaryChoiceType.No);
			_byteBinaryChoices.Add(ByteBinaryChoiceType.Yes);
		}

		#endregion

		#region Method

		/// <summary>
		/// Only hides the popup; Popup keeps its view model until the next ShowPopup replaces it.
		/// </summary>
		public void ClosePopup()
		{
			PopupState = "Normal";
		}

		/// <summary>
		/// Turns each edited data model back into a ServerDefinition through GetData and writes the
		/// whole list in one SetServerList call.
		/// </summary>
		public void SaveServers()
		{
			var serverList = new List<ServerDefinition>();
			foreach (var serverDefinition in _serverDefinitions)
				serverList.Add(serverDefinition.GetData());

			ServerDefinition.SetServerList( serverList);
		}

		/// <summary>
		/// Popup is set before the state changes to "Opened", so the shown popup already has its
		/// content.
		/// </summary>
		public void ShowPopup(BaseViewModel viewModel)
		{
			this.Popup = viewModel;
			PopupState = "Opened";
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Override that builds every command the view binds to; each RelayCommand only forwards to
		/// one private handler here.
		/// </summary>
		protected override void OnInitializeCommand()
		{
			_menuAboutCommand = new RelayCommand(OnMenuAboutCommandExecute);
			_menuCloseCommand = new RelayCommand(OnMenuCloseCommandExecute);
			_menuOpenSaveCommand = new RelayCommand(OnMenuOpenSaveCommandExecute);
			_menuExitCommand = new RelayCommand(OnMenuExitCommandExecute);
			_menuOpenCommand = new RelayCommand(OnMenuOpenCommandExecute);
			_menuSaveAsCommand = new RelayCommand(OnMenuSaveAsCommandExecute);
			_menuSaveCommand = new RelayCommand(OnMenuSaveCommandExecute);
			_clearSearchCommand = new RelayCommand(OnClearSearchCommandExecute);
			_searchChangedCommand = new RelayCommand(OnSearchChangedCommandExecute);
			_popupCloseCommand = new RelayCommand(OnPopupCloseCommandExecute);
			_menuOptionsCommand = new RelayCommand(OnMenuOptionsCommandExecute);
		}

		/// <summary>
		/// At load, reopens the last file only when the option is on and the path is non-blank and
		/// still exists; otherwise the editor starts empty.
		/// </summary>
		protected override void OnLoadedCommandExecute(object parameter)
		{
			if (_options.LoadLastFile && !String.IsNullOrWhiteSpace(_options.LastFile) && File.Exists(_options.LastFile))
				OpenFile(_options.LastFile);
		}

		/// <summary>
		/// Copies the file at filename into an EditorBackups folder next to it, named
		/// name_ddMMyyyy_HHmmss plus the original extension. Save calls it before writing, so the
		/// copy holds the contents from before the save. File.Copy is called without overwrite, so
		/// a second backup within the same second throws, and Save reports the error.
		/// </summary>
		private void BackupFile(string filename)
		{
			string path = Path.GetDirectoryName(filename);
			string name = Path.GetFileNameWithoutExtension(filename);
			string extension = Path.GetExtension(filename);

			if (!Directory.Exists(path + "\\EditorBackups"))
				Directory.CreateDirectory(path + "\\EditorBackups");
			File.Copy(filename, path + "\\EditorBackups\\" + name + "_" + DateTime.Now.ToString("ddMMyyyy_HHmmss") + extension);
		}
		/// <summary>
		/// Clears the loaded models, the file, and every flag that depends on it. OpenFile calls it
		/// both before loading and after a failure, so a bad load never leaves stale data on
		/// screen.
		/// </summary>
		private void CloseFile()
		{
			this.GameInformation = null;
			this.PlayerInformation = null;
			this.Inventory = null;

			_currentFile = null;
			IsMenuCloseEnable = false;
			IsMenuSaveAsEnable = false;
			IsMenuSaveEnable = false;
			IsOpen = false;
			IsModified = false;
			IsServerGame = false;
			RefreshTitle();
		}

		/// <summary>
		/// Case-insensitive substring match on Name, done by lower-casing both sides. An empty
		/// search keeps every item, because Contains("") is always true.
		/// </summary>
		private void ExecuteSearch()
		{
			var result = ItemsDefinitionSource.Where(p => p.Name.ToLower().Contains(_search.ToLower()));
			ItemsDefinition = new ReadOnlyCollection<ItemDataModel>(result.ToList());
		}

		/// <summary>
		/// A file whose root holds a compound named "Data" with a "Player" entry is treated as a
		/// world file. Its game settings are shown and the player is taken from Data.Player. Any
		/// other file is treated as a bare player file: its root becomes the player and
		/// IsServerGame is set.
		/// </summary>
		private void LoadDataInformation()
		{
			// The cast to TagCompound only runs after the TagType check passes, because &&
			// short-circuits.
			var levelData = (TagCompound)_currentFile.Root.Items.Where(p => p.Name == "Data" && p.TagType == TagType.Compound && ((TagCompound)p)["Player"] != null).FirstOrDefault();
			if (levelData != null)
			{
				GameInformation = new GameInformationViewModel(levelData);
			}
			else
			{
				this.IsServerGame = true;
			}

			if (levelData == null)
				this.PlayerInformation = new PlayerInformationDataModel(_currentFile.Root);
			else
				this.PlayerInformation = new PlayerInformationDataModel(levelData["Player"] as TagCompound);

			// The inventory is read from whatever compound the player model wraps, so both file
			// shapes need an "Inventory" list there.
			this.Inventory = new InventoryDataModel(this.PlayerInformation.GetData()["Inventory"] as TagList);
		}

		private void LoadItems()
		{
			var items = Item.LoadItems();

			_itemsDefinitionSource = new List<ItemDataModel>();
			foreach (var item in items)
			{
				_itemsDefinitionSource.Add(new ItemDataModel(item));
			}

			// The first view wraps the source list itself, so every item is shown until a search
			// runs.
			ItemsDefinition = new ReadOnlyCollection<ItemDataModel>(_itemsDefinitionSource);
		}

		/// <summary>
		/// The menu flag starts false, so a missing saves folder leaves an empty list and the menu
		/// disabled.
		/// </summary>
		private void LoadLocalSaves()
		{
			_menuOpenSaveEnable = false;
			_minecraftLocalSaves = new ObservableCollection<LocalSaveDataModel>();
			if (!Directory.Exists(LOCAL_SAVE_PATH))
				return;

			string[] dirs = Directory.GetDirectories(LOCAL_SAVE_PATH);
			foreach (string dir in dirs)
			{
				if (File.Exists(dir + "\\level.dat"))
				{
					// The world's display name is the folder's last path part; for example,
					// ...\saves\MyWorld gives "MyWorld".
					string[] components = dir.Split('\\');
					_minecraftLocalSaves.Add(new LocalSaveDataModel(components[components.Length - 1], dir + "\\level.dat"));
				}
			}

			// Open-save is only enabled when at least one world with a level.dat was found.
			_menuOpenSaveEnable = _minecraftLocalSaves.Count > 0;
		}

		private void LoadServers()
		{
			var serverDefinitions = new ObservableCollection<ServerDefinitionDataModel>();
			foreach( ServerDefinition serverDefinition in ServerDefinition.GetServerList())
			{
				serverDefinitions.Add(new ServerDefinitionDataModel(serverDefinition));
			}

			this.ServerDefinitions = serverDefinitions;
		}

		/// <summary>
		/// Resetting to an empty string and searching again brings back the full catalogue.
		/// </summary>
		private void OnClearSearchCommandExecute(object parameter)
		{
			_search = String.Empty;
			ExecuteSearch();
		}

		private void OnMenuAboutCommandExecute(object parameter)
		{
			ShowPopup(new AboutViewModel());
		}

		private void OnMenuCloseCommandExecute(object parameter)
		{
			// A false result means the user cancelled or the save failed, so the open file stays
			// as it is.
			if (!VerifyPendingChange())
				return;

			this.CloseFile();
		}

		private void OnMenuExitCommandExecute(object parameter)
		{
			Application.Current.Shutdown();
		}

		private void OnMenuOpenCommandExecute(object parameter)
		{
			if (!VerifyPendingChange())
				return;

			OpenFileDialog openFileDialog = new OpenFileDialog();
			openFileDialog.DefaultExt = ".dat";
			openFileDialog.AddExtension = true;
			openFileDialog.FilterIndex = 0;
			openFileDialog.Filter = "NBT Data file (.dat)|*.dat|All files (*)|*.*";
			// Starts the dialog on the current file's path when one is open.
			if (_currentFile != null)
				openFileDialog.FileName = _currentFile.Filename;

			if (openFileDialog.ShowDialog() != true)
				return;

			OpenFile(openFileDialog.FileName);
		}

		private void OnMenuOpenSaveCommandExecute(object parameter)
		{
			if (!VerifyPendingChange())
				return;

			// The menu passes the chosen LocalSaveDataModel as the parameter; anything else is
			// ignored.
			LocalSaveDataModel dataModel = parameter as LocalSaveDataModel;
			if (dataModel == null)
				return;

			OpenFile(dataModel.Filename);
		}

		private void OnMenuOptionsCommandExecute(object parameter)
		{
			ShowPopup(new OptionsViewModel());
		}

		private void OnMenuSaveCommandExecute(object parameter)
		{
			if (_currentFile != null)
			{
				if (Save(_currentFile.Filename))
				{
					Title = String.Format("", Title);
					// Only a written file clears the modified flag, through the field, not the
					// property; RefreshTitle is called by hand to redraw the title without the "*".
					_isModified = false;
				}
			}
			RefreshTitle();
		}

		private void OnMenuSaveAsCommandExecute(object parameter)
		{
			if (_currentFile == null)
				return;

			SaveFileDialog saveFileDialog = new SaveFileDialog();
			saveFileDialog.FileName = _currentFile.Filename;
			saveFileDialog.DefaultExt = ".dat";
			saveFileDialog.AddExtension = true;
			saveFileDialog.FilterIndex = 0;
			saveFileDialog.Filter = "NBT Data file (.dat)|*.dat|All files (*)|*.*";
			if (saveFileDialog.ShowDialog() != true)
				return;

			// The file's name is changed once the new path is written, so later saves and the title
			// use it; a failed save keeps the old path and the modified flag.
			if (Save(saveFileDialog.FileName))
			{
				_currentFile.Filename = saveFileDialog.FileName;
				Title = String.Format("", Title);
				_isModified = false;
			}
			RefreshTitle();
		}

		private void OnPopupCloseCommandExecute(object parameter)
		{
			ClosePopup();
		}

		private void OnSearchChangedCommandExecute(object parameter)
		{
			_search = (String)parameter;
			ExecuteSearch();
		}

		/// <summary>
		/// Loading follows a fixed order: clear the old state, parse the file, build the models,
		/// then remember the path as LastFile. Each step runs only if the one before it succeeded.
		/// </summary>
		private void OpenFile(string filename)
		{
			try
			{
				CloseFile();
				_currentFile = NBTFile.OpenFile(filename);
				LoadDataInformation();
				_options.LastFile = filename;
				_options.Save();
			}
			catch (Exception ex)
			{
				// Any failure from parsing or building the models resets everything to the closed
				// state before the message box, so the editor never keeps a half-loaded file.
				CloseFile();
				MessageBox.Show($"An error occured :\n\n{ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
				return;
			}

			// Menus and IsOpen change only after a load succeeds; IsOpen is set last, once the
			// title shows the new file.
			IsMenuCloseEnable = true;
			IsMenuSaveAsEnable = true;
			IsMenuSaveEnable = true;
			RefreshTitle();
			IsOpen = true;
		}

		/// <summary>
		/// Builds the fixed prefix, then adds "[", an optional "*" when modified, the path, and "]"
		/// when a file is open; for example, a modified C:\w\level.dat gives prefix plus
		/// "[*C:\w\level.dat]".
		/// </summary>
		private void RefreshTitle()
		{
			string newTitle = "Black - Minecraft Editor ";
			if (_currentFile != null)
			{
				newTitle += "[";
				if (_isModified)
					newTitle += "*";
				newTitle += _currentFile.Filename + "]";
			}

			Title = newTitle;
		}

		/// <summary>
		/// Returns false instead of throwing, so callers can tell whether the file was written. A
		/// failed backup stops the save before SaveAs runs.
		/// </summary>
		private bool Save(string filename)
		{
			try
			{
				// A Save As to a new file name has nothing there to back up.
				if (_options.BackupFile && File.Exists(filename))
					BackupFile(filename);

				_currentFile.SaveAs(filename);
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show($"An error occured :\n\n{ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
				return false;
			}
		}

		/// <summary>
		/// Returns true when the caller may go on and drop the current file. No open file or no
		/// changes passes straight through. "No" passes without saving. "Cancel" or a failed save
		/// after "Yes" blocks the caller.
		/// </summary>
		private bool VerifyPendingChange()
		{
			if (_currentFile == null || !_isModified)
				return true;

			MessageBoxResult result = MessageBox.Show("You have made \u200B\u200Bchanges on this file, do you want to save ?", "Modification in progress", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);
			if (result == MessageBoxResult.Cancel)
				return false;

			if ((result == MessageBoxResult.Yes) && !Save(_currentFile.Filename))
				return false;

			return true;
		}


		#endregion
	}
}
