/*
 * Wraps an Options object for binding. Each property reads and writes the wrapped object directly
 * and raises change notification only on a real change. Save writes the whole object to isolated
 * storage through Options.SetOptions, so edits stay only in memory until Save is called.
 */
using Black.Minecraft.Editor.Models;
using Black.Minecraft.Editor.ViewModels.Core;

namespace Black.Minecraft.Editor.ViewModels.DataModels
{
    public class OptionsDataModel : BaseViewModel
    {
        #region Attribut(s) Privé(s)
        private Options _data;
        #endregion

        #region Propriété(s) Publique(s)
        public bool BackupFile
        {
            get
            {
                return _data.BackupFile;
            }
            set
            {
                // Option changes here raise PropertyChanged only and do not set IsModified on the
                // main view model.
                if (_data.BackupFile != value)
                {
                    _data.BackupFile = value;
                    OnPropertyChanged("BackupFile");
                }
            }
        }

        public string LastFile
        {
            get
            {
                return _data.LastFile;
            }
            set
            {
                if (_data.LastFile != value)
                {
                    _data.LastFile = value;
                    OnPropertyChanged("LastFile");
                }
            }
        }

        public bool LoadLastFile
        {
            get
            {
                return _data.LoadLastFile;
            }
            set
            {
                if (_data.LoadLastFile != value)
                {
                    _data.LoadLastFile = value;
                    OnPropertyChanged("LoadLastFile");
                }
            }
        }
        #endregion

        /// <summary>
        /// The wrapped object is kept rather than copied, so GetData returns the same instance,
        /// including all edits.
        /// </summary>
        public OptionsDataModel(Options data)
            : base()
        {
            _data = data;
        }

        public Options GetData()
        {
            return _data;
        }

        public void Save()
        {
            Options.SetOptions(_data);
        }
    }
}
