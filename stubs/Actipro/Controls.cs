// STAND-IN for the commercial ribbon's controls: button, tab, group, galleries, popup button,
// application menu and recent-document menu. Each is a plain WPF control built on a stock one, with
// only the members the program uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Markup;
using ActiproSoftware.Windows.DocumentManagement;

namespace ActiproSoftware.Windows.Controls.Ribbon.Controls
{
    public class ExecuteRoutedEventArgs : RoutedEventArgs
    {
        public ExecuteRoutedEventArgs(RoutedEvent routedEvent, object source) : base(routedEvent, source)
        {
        }
    }

    /// <summary>A WPF button showing its Label. Its Click passes ExecuteRoutedEventArgs; Command and
    /// CommandParameter work as on any WPF button.</summary>
    public class Button : System.Windows.Controls.Button
    {
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register("Label", typeof(string),
            typeof(Button), new PropertyMetadata(null, (d, e) => ((Button)d).Content = e.NewValue));

        public static new readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent("Click",
            RoutingStrategy.Bubble, typeof(EventHandler<ExecuteRoutedEventArgs>), typeof(Button));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public new event EventHandler<ExecuteRoutedEventArgs> Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        protected override void OnClick()
        {
            RaiseEvent(new ExecuteRoutedEventArgs(ClickEvent, this));
            base.OnClick();
        }
    }

    /// <summary>A ribbon tab: a TabItem headed by its Label, with its groups side by side.</summary>
    [ContentProperty("Items")]
    public class Tab : TabItem
    {
        private readonly StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };

        public Tab()
        {
            Content = panel;
        }

        public string Label
        {
            get { return Header as string; }
            set { Header = value; }
        }

        public UIElementCollection Items
        {
            get { return panel.Children; }
        }
    }

    /// <summary>A group of a tab: a GroupBox headed by its Label, with its controls side by side.</summary>
    [ContentProperty("Items")]
    public class Group : GroupBox
    {
        private readonly StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };

        public Group()
        {
            Content = panel;
        }

        public string Label
        {
            get { return Header as string; }
            set { Header = value; }
        }

        public UIElementCollection Items
        {
            get { return panel.Children; }
        }
    }

    /// <summary>A list of items (Items or ItemsSource); a click on an item raises ItemClick with it.</summary>
    public class RibbonGallery : ListBox
    {
        public static readonly RoutedEvent ItemClickEvent = EventManager.RegisterRoutedEvent("ItemClick",
            RoutingStrategy.Bubble, typeof(EventHandler<ObjectItemRoutedEventArgs>), typeof(RibbonGallery));

        public RibbonGallery()
        {
            AddHandler(MouseLeftButtonUpEvent, new MouseButtonEventHandler(OnMouseUpOverItem), true);
        }

        public event EventHandler<ObjectItemRoutedEventArgs> ItemClick
        {
            add { AddHandler(ItemClickEvent, value); }
            remove { RemoveHandler(ItemClickEvent, value); }
        }

        private void OnMouseUpOverItem(object sender, MouseButtonEventArgs e)
        {
            DependencyObject source = e.OriginalSource as DependencyObject;
            ListBoxItem container = source == null ? null : ContainerFromElement(source) as ListBoxItem;
            if (container != null)
            {
                RaiseEvent(new ObjectItemRoutedEventArgs(ItemClickEvent, this, ItemContainerGenerator.ItemFromContainer(container)));
            }
        }
    }

    /// <summary>A gallery shown in a PopupButton's popup.</summary>
    public class PopupGallery : RibbonGallery
    {
    }

    /// <summary>A toggle button showing its Label that opens a popup with its content; a gallery item
    /// click in the popup closes it.</summary>
    [ContentProperty("PopupContent")]
    public class PopupButton : ContentControl
    {
        private readonly ToggleButton toggle = new ToggleButton();
        private readonly Popup popup = new Popup { StaysOpen = false };

        public PopupButton()
        {
            popup.PlacementTarget = toggle;
            popup.SetBinding(Popup.IsOpenProperty, new Binding("IsChecked") { Source = toggle, Mode = BindingMode.TwoWay });
            // While the popup is open, the click that closes it must not reopen it through the toggle.
            popup.Opened += (s, e) => toggle.IsHitTestVisible = false;
            popup.Closed += (s, e) => toggle.IsHitTestVisible = true;
            AddHandler(RibbonGallery.ItemClickEvent, new EventHandler<ObjectItemRoutedEventArgs>((s, e) => toggle.IsChecked = false));
            StackPanel panel = new StackPanel();
            panel.Children.Add(toggle);
            panel.Children.Add(popup);
            Content = panel;
        }

        public string Label
        {
            get { return toggle.Content as string; }
            set { toggle.Content = value; }
        }

        public UIElement PopupContent
        {
            get { return popup.Child; }
            set { popup.Child = value; }
        }
    }

    /// <summary>The application menu: its additional content above a row of footer buttons.</summary>
    public class ApplicationMenu : ContentControl
    {
        private readonly ContentControl additional = new ContentControl();
        private readonly StackPanel footer = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };

        public ApplicationMenu()
        {
            DockPanel panel = new DockPanel();
            DockPanel.SetDock(footer, Dock.Bottom);
            panel.Children.Add(footer);
            panel.Children.Add(additional);
            Content = panel;
        }

        public object AdditionalContent
        {
            get { return additional.Content; }
            set { additional.Content = value; }
        }

        public UIElementCollection FooterButtons
        {
            get { return footer.Children; }
        }
    }

    /// <summary>The documents of its RecentDocumentManager, most recent first, as buttons; a click runs
    /// ApplicationCommands.Open with the document's IDocumentReference as the parameter.</summary>
    [ContentProperty("RecentDocumentManager")]
    public class RecentDocumentMenu : ItemsControl
    {
        private RecentDocumentManager manager;

        public RecentDocumentManager RecentDocumentManager
        {
            get { return manager; }
            set
            {
                manager = value;
                ItemsSource = value == null ? null : value.Documents;
            }
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return false;
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new System.Windows.Controls.Button { Command = ApplicationCommands.Open, HorizontalContentAlignment = HorizontalAlignment.Left };
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            System.Windows.Controls.Button button = (System.Windows.Controls.Button)element;
            IDocumentReference document = (IDocumentReference)item;
            button.CommandParameter = document;
            button.Content = document.Name;
            button.ToolTip = document.Description;
        }
    }
}
