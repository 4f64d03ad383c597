/*
 * Pairs a save's display name with its file name for binding, and raises change notification when
 * either property is set to a different value.
 */
using Black.Minecraft.Editor.ViewModels.Core;

namespace Black.Minecraft.Editor.ViewModels
{
    /// <summary>Files viewmodel</summary>
    public class LocalSaveDataModel : BaseViewModel
    {
        #region Attribut(s) Privé(s)
        /// <summary>Name</summary>
        private string _name;

        /// <summary>Filename</summary>
        private string _filename;
        #endregion

        #region Propriété(s) Publique(s)
        /// <summary>Filename</summary>
        public string Filename
        {
            get
            {
                return _filename;
            }
            set
            {
                // Assigning the same file name does nothing, so bindings see no spurious change.
                if (_filename != value)
                {
                    _filename = value;
                    OnPropertyChanged("Filename");
                }
            }
        }

        /// <summary>Name</summary>
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }
        #endregion

        /// <summary>Constructor</summary>
        public LocalSaveDataModel()
        {
        }

        /// <summary>Constructor</summary>
        /// <param name="name">Save name</param>
        /// <param name="filename">File name</param>
        public LocalSaveDataModel(string name, string filename)
        {
            // The fields are set directly, so no PropertyChanged is raised during construction.
            _name = name;
            _filename = filename;
        }
    }
}
