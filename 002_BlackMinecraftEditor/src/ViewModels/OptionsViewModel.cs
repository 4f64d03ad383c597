/*
 * Backs the options popup. Its Options property is the OptionsDataModel held by the main view
 * model, and its close command saves both the options and the server list before closing the
 * popup.
 */
using Black.Minecraft.Editor.ViewModels.Core;
using Black.Minecraft.Editor.ViewModels.DataModels;
using System.Windows.Input;

namespace Black.Minecraft.Editor.ViewModels
{
    /// <summary>Options view model</summary>
    public class OptionsViewModel : BaseViewModel
    {
        #region Attribut(s) Privé(s)
        /// <summary>Close command</summary>
        private RelayCommand _closeCommand;
        #endregion

        #region Propriété(s) Publique(s)
        /// <summary>Close command</summary>
        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand;
            }
        }

        /// <summary>Gets data</summary>
        public OptionsDataModel Options
        {
            get
            {
                // No local copy is kept, so edits made through this view already live in the main
                // view model's options.
                return MainViewModel.Instance.Options;
            }
        }
        #endregion

        #region Constructeur(s) Public(s)
        /// <summary>Constructor</summary>
        public OptionsViewModel()
        {
        }
        #endregion

        #region Méthode(s) Surchargée(s)
        /// <summary>Initialize commands</summary>
        protected override void OnInitializeCommand()
        {
            _closeCommand = new RelayCommand(OnCloseCommandExecute);
        }
        #endregion

        #region Méthode(s) Privée(s)
        /// <summary>Called when close command is executed</summary>
        /// <param name="parameter">Parameter</param>
        private void OnCloseCommandExecute(object parameter)
        {
            // Both saves run before ClosePopup. Closing is the only action this view model offers,
            // so every edit made in the popup is written out when it closes.
            MainViewModel.Instance.Options.Save();
            MainViewModel.Instance.SaveServers();
            MainViewModel.Instance.ClosePopup();
        }
        #endregion
    }
}
