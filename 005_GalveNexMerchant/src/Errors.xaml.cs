/*
 * Shows a list of error view models in a grid: callers assign ErrorList, the load handler binds a
 * three-field projection of it, and the binding-complete handler then relabels and sizes those
 * columns.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalveNex.Models.ViewModels;

namespace GalveNex.Merchant {
    /// <summary>
    /// UI logic for the Errors window.
    /// </summary>
    public partial class Errors : Window
    {
        List<ErrorVM> _errors { get; set; }
        public List<ErrorVM> ErrorList {
            get => _errors;
            set { _errors = value; }
        }
        public Errors() {
            InitializeComponent();
        }

        private void dgvErrors_DataBindingComplete(object sender, RoutedEventArgs e) {
            if (dgvErrors.Columns != null && dgvErrors.Columns.Count > 0) {
                // Column order follows the anonymous type built in frmError_Load: UserMessage,
                // SystemMessage, then Origin.
                dgvErrors.Columns[0].Header = "User Message";
                dgvErrors.Columns[1].Header = "System Message";
                dgvErrors.Columns[1].Width = 495;
                dgvErrors.Columns[2].Header = "Origin";
            }
        }
        private void frmError_Load(object sender, System.EventArgs e) {
            // ErrorList must be assigned before this handler runs.
            dgvErrors.ItemsSource = _errors.Select(err => new { err.UserMessage, err.SystemMessage, err.Origin }).ToList();
        }
    }
}
