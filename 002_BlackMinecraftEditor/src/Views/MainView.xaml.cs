/*
 * The editor's main window. Its markup binds everything to MainViewModel.Instance; the constructor
 * only loads that markup through InitializeComponent.
 */
using System.Windows;

namespace Black.Minecraft.Editor.Views {
    /// <summary>
    /// The main window of the editor: menu, world, player and inventory panels, item catalogue and
    /// popup layer.
    /// </summary>
    public partial class MainView : Window {

        public MainView() {
            this.InitializeComponent();
        }
    }
}
