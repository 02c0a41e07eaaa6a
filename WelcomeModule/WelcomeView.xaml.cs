/*
 * WelcomeView is exported to MEF as non-shared, so each import creates a new instance that loads
 * its XAML.
 */
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace Modules.WelcomeModule
{
  [Export]
  [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
  public partial class WelcomeView : UserControl
  {
    public WelcomeView()
    {
      this.InitializeComponent();
    }
  }
}
