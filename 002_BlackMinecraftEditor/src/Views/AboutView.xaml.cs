/*
 * Hosts the About popup over AboutViewModel. The constructor loads the markup through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Black.Minecraft.Editor.Views {
    /// <summary>
    /// Represents the about view: the editor's version, its website link and a close button.
    /// </summary>
    public partial class AboutView : UserControl {

        public AboutView() {
            this.InitializeComponent();
        }
    }
}
