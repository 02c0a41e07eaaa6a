/*
 * Prism module exported through MEF that receives the region manager and welcome view by
 * constructor injection, then registers that view with "MainRegion" when Prism calls Initialize.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace Modules.WelcomeModule
{
  [ModuleExport(typeof(WelcomeModule))]
  public class WelcomeModule : IModule
  {
    private readonly IRegionManager _regionManager;
    private readonly WelcomeView _welcomeView;

    [ImportingConstructor]
    public WelcomeModule(IRegionManager regionManager , WelcomeView welcomeView)
    {
      _regionManager = regionManager;
      _welcomeView = welcomeView;
    }

    public void Initialize()
    {
      // The factory returns the view imported at construction, not a new one.
      _regionManager.RegisterViewWithRegion("MainRegion", () => _welcomeView);
    }
  }
}
