/*
 * A Prism module, exported to MEF as an IModule, whose constructor imports the region manager and
 * the list view. Initialize then registers that already created view instance with the region
 * named MainRegion. The registration delegate returns the same object every time it is called.
 */
using System.ComponentModel.Composition;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace Modules.DisciplesListModule {
    [ModuleExport(typeof(DisciplesListModule))]
    public class DisciplesListModule : IModule {
        readonly IRegionManager regionManager;
        readonly DisciplesListView disciplesListView;
        [ImportingConstructor]
        public DisciplesListModule(IRegionManager regionManager, DisciplesListView disciplesListView) {
            this.regionManager = regionManager;
            this.disciplesListView = disciplesListView;
        }
        public void Initialize() {
            regionManager.RegisterViewWithRegion("MainRegion", () => disciplesListView);
        }
    }
}
