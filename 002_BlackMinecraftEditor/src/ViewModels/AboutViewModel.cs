/*
 * Supplies the About view with the running assembly's version string and a command that opens a
 * fixed web page.
 */
using Black.Minecraft.Editor.ViewModels.Core;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Input;

namespace Black.Minecraft.Editor.ViewModels
{
    /// <summary>About view model</summary>
    public class AboutViewModel : BaseViewModel
    {
        #region Attribut(s) Privé(s)
        /// <summary>Version</summary>
        private string _version;

        /// <summary>Link command</summary>
        private RelayCommand _linkCommand;
        #endregion

        #region Propriété(s) Publique(s)
        /// <summary>Link command</summary>
        public ICommand LinkCommand
        {
            get
            {
                return _linkCommand;
            }
        }

        /// <summary>Gets the version</summary>
        public string Version
        {
            get
            {
                return _version;
            }
        }
        #endregion

        #region Constructeur(s) Public(s)
        /// <summary>Constructor</summary>
        public AboutViewModel() :
            base()
        {
            _version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
        #endregion

        #region Méthode(s) Surchargée(s)
        /// <summary>Initialize commands</summary>
        protected override void OnInitializeCommand()
        {
            // LinkCommand returns null until this override has run, because the field is assigned
            // only here.
            _linkCommand = new RelayCommand(OnLinkCommandExecute);
        }
        #endregion

        #region Méthode(s) Privée(s)
        /// <summary>Called when link command is executed</summary>
        /// <param name="parameter">Parameter</param>
        private void OnLinkCommandExecute(object parameter)
        {
            // Process.Start given a web address hands it to the shell, which opens it with the
            // default browser. The command parameter is ignored.
            Process.Start("http://blog.author.example/");
        }
        #endregion
    }
}
