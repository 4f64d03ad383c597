/*
 * Hosts the options screen. The constructor loads the markup through InitializeComponent, and
 * because that markup declares no content, the control renders empty.
 */
using System.Windows.Controls;

namespace Black.Minecraft.Editor.Views {
    /// <summary>
    /// Represents the options view for the Minecraft editor application. This view provides functionality
    /// for configuring and managing application preferences within the Minecraft editing environment.
    /// </summary>
    public partial class OptionsView : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        public OptionsView() {
            this.InitializeComponent();
        }
    }
}
