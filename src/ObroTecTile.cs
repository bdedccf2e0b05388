/*
 * Plugs a launcher tile into the SimpleTap add-on host: the tile shows a TileContentControl, and
 * opening it shows a LauncherControl in the left work area. Whether that control reports a
 * successful or a failed launch, the tile raises ClosingUI and asks the host to close its main
 * window. Layout and hide callbacks do nothing, fill and stroke are null with NaN thickness, and
 * initialization keeps no state.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.Specialized;
using Evritra.SimpleTap.AddOns;
using ObroTec.UI;

namespace ObroTec
{
    /// <summary>
    /// Selects the command-line switch ProgrammLauncher passes; a new value needs a matching case
    /// in GetCommandLineArgs, or launching with it fails.
    /// </summary>
    public enum LaunchMode
    {
        OpenMainScreen,
        NewTextNote,
        NewInkNote,
        NewWebCamNote
    }

    public class ObroTecTile : IPluggableTile, IAddOnInit
    {
        public void AdjustUI(Rect tileRect, Rect tileUIRect)
        {
            return;
        }

        public event Evritra.SimpleTap.AddOns.ClosingUIEventHandler ClosingUI;

        public void HideUI()
        {
            return;
        }

        public bool IsApplicable
        {
            get
            {
                return true;
            }
        }

        public Control ShowUI(Rect canvasRect, Rect tileRect)
        {
            // Each ShowUI call builds a new control and subscribes to it again; the tile keeps no
            // reference to it.
            LauncherControl launcher = new LauncherControl();
            launcher.OnSuccessLaunch += new EventHandler(launcher_OnSuccessLaunch);
            launcher.OnFailLaunch += new EventHandler(launcher_OnFailLaunch);

            return launcher;
        }

        public object TileContent
        {
            get 
            {
                // Each read builds a new control instance.
                return new TileContentControl();
            }
        }

        public Container UIContainer
        {
            get
            {
                return Container.LeftWorkArea;
            }
        }

        public Brush UIFill
        {
            get
            {
                return null;
            }
        }

        public Position UIPosition
        {
            get
            {
                return Position.MainCenter;
            }
        }

        public Brush UIStroke
        {
            get
            {
                return null;
            }
        }

        public double UIStrokeThickness
        {
            get
            {
                return double.NaN;
            }
        }

        #region IAddOnInit Members

        public bool Initialize(IAddOnHost host, StringDictionary stringTable)
        {
            // No special initializations
            return true;
        }

        public void Uninitialize()
        {
            // No special uninitializations
        }

        #endregion

        #region Private Members

        private void launcher_OnFailLaunch(object sender, EventArgs e)
        {
            CloseUI();
        }

        private void launcher_OnSuccessLaunch(object sender, EventArgs e)
        {
            CloseUI();
        }

        private void CloseUI()
        {
            // With no subscriber, the close request is dropped silently.
            if (ClosingUI != null)
            {
                ClosingUI(this, new ClosingUIEventArgs() 
                { 
                    CloseMainWindow = true
                });
            }
        }

        #endregion
    }
}
