// Stand-in for MEFedMVVM, which no package registry serves: only the members that the program calls.
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using Cinch;

namespace MEFedMVVM.ViewModelLocator {
    public class ExportViewModelAttribute : ExportAttribute {
        public ExportViewModelAttribute(string name) : base(name) { }
    }

    public static class ViewModelLocator {
        public static readonly DependencyProperty ViewModelProperty = DependencyProperty.RegisterAttached(
            "ViewModel", typeof(string), typeof(ViewModelLocator), new PropertyMetadata(OnViewModelChanged));
        public static CompositionContainer Container { get; set; }
        public static void SetViewModel(DependencyObject view, string name) {
            view.SetValue(ViewModelProperty, name);
        }
        // A child container makes the view model, so that its IViewAwareStatus is the one of this view.
        static void OnViewModelChanged(DependencyObject target, DependencyPropertyChangedEventArgs e) {
            var view = (FrameworkElement)target;
            var name = (string)e.NewValue;
            var viewModels = new FilteredCatalog(Container.Catalog, p => p.ExportDefinitions.Any(d => d.ContractName == name));
            var container = new CompositionContainer(viewModels, Container);
            container.ComposeExportedValue<IViewAwareStatus>(new ViewAwareStatus(view));
            view.DataContext = container.GetExportedValue<object>(name);
        }
    }
}
