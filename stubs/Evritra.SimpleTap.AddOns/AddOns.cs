// Stand-in for the host launcher's add-on contract: only what the tile uses.
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Evritra.SimpleTap.AddOns
{
    public enum Container { LeftWorkArea }

    public enum Position { MainCenter }

    public class ClosingUIEventArgs : EventArgs
    {
        public bool CloseMainWindow { get; set; }
    }

    public delegate void ClosingUIEventHandler(object sender, ClosingUIEventArgs e);

    public interface IAddOnHost
    {
    }

    public interface IAddOnInit
    {
        bool Initialize(IAddOnHost host, StringDictionary stringTable);
        void Uninitialize();
    }

    public interface IPluggableTile
    {
        void AdjustUI(Rect tileRect, Rect tileUIRect);
        event ClosingUIEventHandler ClosingUI;
        void HideUI();
        bool IsApplicable { get; }
        Control ShowUI(Rect canvasRect, Rect tileRect);
        object TileContent { get; }
        Container UIContainer { get; }
        Brush UIFill { get; }
        Position UIPosition { get; }
        Brush UIStroke { get; }
        double UIStrokeThickness { get; }
    }
}
