/*
 * Main is the program's entry point. It builds a MEF container over the shell assembly and the
 * assembly that holds RegionManager, and creates a region manager with an empty MainRegion. It
 * publishes that manager to the container and the container to ViewModelLocator, then binds the
 * window to the region. Next it runs the module manager so that modules add their views, and
 * finally starts the WPF message loop.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using MEFedMVVM.ViewModelLocator;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace Shell {
    public partial class ShellWindow : Window {
        public ShellWindow() {
            InitializeComponent();
        }

        // The start: views made by the modules load their XAML, so the Application comes first.
        [STAThread]
        public static void Main() {
            var application = new Application();
            var container = new CompositionContainer(new AggregateCatalog(
                new AssemblyCatalog(typeof(ShellWindow).Assembly), new AssemblyCatalog(typeof(RegionManager).Assembly)));
            var regionManager = new RegionManager(container);
            regionManager.Regions.Add("MainRegion", new Region());
            // This must come before ModuleManager.Run, because module constructors import
            // IRegionManager and register their views with MainRegion.
            container.ComposeExportedValue<IRegionManager>(regionManager);
            // This is set before modules create their views, because the locator composes view
            // models from this container when a view names one.
            ViewModelLocator.Container = container;
            var shell = new ShellWindow { DataContext = regionManager.Regions["MainRegion"] };
            new ModuleManager(container).Run();
            application.Run(shell);
        }
    }
}
