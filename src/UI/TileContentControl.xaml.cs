/*
 * A user control that only loads its XAML-defined content and adds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using ObroTec.Code;

namespace ObroTec.UI {
    /// <summary>
    /// Interaction logic for TileContentControl.xaml
    /// </summary>
    public partial class TileContentControl : UserControl {
        public TileContentControl() {
            InitializeComponent();
        }
    }
}
