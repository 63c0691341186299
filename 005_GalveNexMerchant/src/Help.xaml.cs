using System.Windows;

namespace GalveNex.Merchant {
    /// <summary>
    /// UI logic for the Help window.
    /// </summary>
    public partial class Help : Window
    {
        /// <summary>
        /// Builds the window from Help.xaml; no other setup happens here.
        /// </summary>
        public Help() {
            InitializeComponent();
        }
    }
}
