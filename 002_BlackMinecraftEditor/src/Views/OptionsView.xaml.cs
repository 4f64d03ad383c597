/*
 * Hosts the options screen over OptionsViewModel: the backup and last-file options, the server
 * list and a close button. The constructor loads the markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace Black.Minecraft.Editor.Views {
    /// <summary>
    /// Represents the options view for the Minecraft editor application. This view provides functionality
    /// for configuring and managing application preferences within the Minecraft editing environment.
    /// </summary>
    public partial class OptionsView : UserControl {

        public OptionsView() {
            this.InitializeComponent();
        }
    }
}
