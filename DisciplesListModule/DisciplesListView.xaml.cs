/*
 * A MEF-exported user control whose constructor loads its XAML layout.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace Modules.DisciplesListModule {
    [Export]
    public partial class DisciplesListView : UserControl {
        public DisciplesListView() {
            InitializeComponent();
        }
    }
}
