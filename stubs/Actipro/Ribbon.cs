// STAND-IN for the commercial WPF ribbon: the ribbon window and the ribbon itself, and the XML
// namespaces the XAML maps. Plain WPF: the ribbon is a TabControl of its tabs, the application menu
// first as a "File" tab. Its quick access toolbar is a list of button labels, saved and restored
// as XML.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Xml.Linq;
using ActiproSoftware.Windows.Controls.Ribbon.Controls;

[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/ribbon", "ActiproSoftware.Windows.Controls.Ribbon")]
[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/ribbon", "ActiproSoftware.Windows.Controls.Ribbon.Controls")]
[assembly: XmlnsDefinition("http://schemas.actiprosoftware.com/winfx/xaml/shared", "ActiproSoftware.Windows.DocumentManagement")]

namespace ActiproSoftware.Windows.Controls.Ribbon
{
    /// <summary>The window that hosts a ribbon: a plain WPF window.</summary>
    public class RibbonWindow : Window
    {
    }

    /// <summary>The ribbon: its tabs in a TabControl.</summary>
    public class Ribbon : ContentControl
    {
        private readonly TabControl tabs = new TabControl();
        private readonly List<string> quickAccessItems = new List<string>();
        private ApplicationMenu applicationMenu;

        public Ribbon()
        {
            Content = tabs;
            // The "File" tab of the application menu is not the one shown first.
            Loaded += (s, e) =>
            {
                if (applicationMenu != null && tabs.SelectedIndex == 0 && tabs.Items.Count > 1)
                {
                    tabs.SelectedIndex = 1;
                }
            };
        }

        public ItemCollection Tabs
        {
            get { return tabs.Items; }
        }

        public ApplicationMenu ApplicationMenu
        {
            get { return applicationMenu; }
            set
            {
                applicationMenu = value;
                tabs.Items.Insert(0, new TabItem { Header = "File", Content = value });
            }
        }

        /// <summary>The labels of the items on the quick access toolbar, as XML.</summary>
        public string SerializeQuickAccessToolBarItems()
        {
            return new XElement("QuickAccessToolBar", quickAccessItems.Select(l => new XElement("Item", new XAttribute("Label", l)))).ToString();
        }

        public void DeserializeQuickAccessToolBarItems(string data)
        {
            quickAccessItems.Clear();
            quickAccessItems.AddRange(XDocument.Parse(data).Root.Elements("Item").Select(i => (string)i.Attribute("Label")));
        }
    }
}
