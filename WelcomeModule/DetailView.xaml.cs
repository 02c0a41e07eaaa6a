/*
 * WPF control for disciple details, exported under the DetailView name the navigation URI uses,
 * with one instance per import.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;
namespace Modules.WelcomeModule {
    [Export("DetailView")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class DetailView : UserControl {
        public DetailView() {
            InitializeComponent();
        }
    }
}
