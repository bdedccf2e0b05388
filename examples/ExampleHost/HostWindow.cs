// Example host: does the touch launcher's part for the tile (creates it, shows its face and its
// panel, closes when it asks). WPF: runs on Windows only.
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using Evritra.SimpleTap.AddOns;
using ObroTec;

namespace ExampleHost
{
    public class HostWindow : Window, IAddOnHost
    {
        private readonly ObroTecTile tile = new ObroTecTile();
        private readonly Grid canvas = new Grid();
        private Control panel;

        [STAThread]
        public static void Main()
        {
            var app = new Application();
            var host = new HostWindow();
            // The window runs only when the tile accepts the empty string table and reports that
            // it applies; otherwise Main returns without showing anything.
            if (host.tile.Initialize(host, new StringDictionary()) && host.tile.IsApplicable)
                app.Run(host);
        }

        public HostWindow()
        {
            Title = "Example host";
            Width = 480;
            Height = 360;
            var face = new Button { Content = tile.TileContent, Width = 96, Height = 96,
                HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
            face.Click += (s, e) => ShowPanel(face);
            canvas.Children.Add(face);
            Content = canvas;
            // The tile decides whether its closing also ends the host: the window closes only when
            // the event's CloseMainWindow flag is set.
            tile.ClosingUI += (s, e) => { if (e.CloseMainWindow) Close(); };
            // Closing the window by any route calls Uninitialize, which pairs it with the
            // Initialize in Main.
            Closing += (s, e) => tile.Uninitialize();
        }

        private void ShowPanel(Button face)
        {
            var canvasRect = new Rect(canvas.RenderSize);
            // The button's bounds are mapped into the grid's coordinates, so both rectangles
            // handed to ShowUI share one origin.
            var tileRect = face.TransformToAncestor(canvas).TransformBounds(new Rect(face.RenderSize));
            // The earlier panel is taken off first, so repeated clicks leave only the newest panel
            // in the grid.
            canvas.Children.Remove(panel);
            panel = tile.ShowUI(canvasRect, tileRect);
            panel.HorizontalAlignment = HorizontalAlignment.Center;
            panel.VerticalAlignment = VerticalAlignment.Center;
            canvas.Children.Add(panel);
        }
    }
}
