/*
 * A user control whose three buttons each ask ProgrammLauncher to start a different kind of new
 * note, then report the true or false outcome through one of two events.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ObroTec.Code;

namespace ObroTec.UI {
    /// <summary>
    /// Interaction logic for LauncherControl.xaml
    /// </summary>
    public partial class LauncherControl : UserControl {
        public LauncherControl() {
            InitializeComponent();
        }

        private void btNewNote_Click(object sender, RoutedEventArgs e) {
            HandleNewNoteClick(LaunchMode.NewTextNote);
        }

        private void btNewInkNote_Click(object sender, RoutedEventArgs e) {
            HandleNewNoteClick(LaunchMode.NewInkNote);
        }


        private void btNewWebcamNote_Click(object sender, RoutedEventArgs e) {
            HandleNewNoteClick(LaunchMode.NewWebCamNote);
        }

        private void HandleNewNoteClick(LaunchMode mode) {
            var result = ProgrammLauncher.Launch(mode);
            // Each click raises at most one of the two events, and only if a handler is attached;
            // with no subscribers the launch result is dropped.
            if (result && OnSuccessLaunch != null)
                OnSuccessLaunch(this, EventArgs.Empty);

            if (!result && OnFailLaunch != null)
                OnFailLaunch(this, EventArgs.Empty);
        }

        public event EventHandler OnSuccessLaunch;
        public event EventHandler OnFailLaunch;
    }
}
