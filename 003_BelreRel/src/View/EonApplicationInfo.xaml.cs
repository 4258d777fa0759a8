using System.Windows;
using BelreRel.Model;

namespace BelreRel.View
{
    /// <summary>
    /// Shows an application's information and licence.
    /// </summary>
    public partial class EonApplicationInfo : Window
    {
        public EonApplicationInfo(EonApplication application)
        {
            InitializeComponent();
            DataContext = application;
        }
    }
}
