// STAND-IN for the commercial ribbon's ObjectItemRoutedEventArgs: the routed event arguments that
// carry the item a gallery click was on.
using System.Windows;

namespace ActiproSoftware.Windows
{
    public class ObjectItemRoutedEventArgs : RoutedEventArgs
    {
        public ObjectItemRoutedEventArgs(RoutedEvent routedEvent, object source, object item) : base(routedEvent, source)
        {
            Item = item;
        }

        /// <summary>The item that was clicked.</summary>
        public object Item { get; private set; }
    }
}
