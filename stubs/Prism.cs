// Stand-in for Prism 4, which no package registry serves: only the members that the program calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Modularity;

namespace Microsoft.Practices.Prism {
    public class UriQuery {
        readonly Dictionary<string, string> values = new Dictionary<string, string>();
        public UriQuery() { }
        public UriQuery(string query) {
            foreach (var pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries)) {
                var parts = pair.Split('=');
                Add(parts[0], Uri.UnescapeDataString(parts[1]));
            }
        }
        public string this[string name] {
            get { string value; return values.TryGetValue(name, out value) ? value : null; }
        }
        public void Add(string name, string value) {
            values.Add(name, value);
        }
        public override string ToString() {
            return "?" + string.Join("&", values.Select(v => v.Key + "=" + Uri.EscapeDataString(v.Value)));
        }
    }
}

namespace Microsoft.Practices.Prism.Modularity {
    public interface IModule {
        void Initialize();
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ModuleDependencyAttribute : Attribute {
        public ModuleDependencyAttribute(string moduleName) {
            ModuleName = moduleName;
        }
        public string ModuleName { get; private set; }
    }

    public class ModuleManager {
        readonly CompositionContainer container;
        readonly HashSet<string> initialized = new HashSet<string>();
        Dictionary<string, IModule> modules;
        public ModuleManager(CompositionContainer container) {
            this.container = container;
        }
        public void Run() {
            modules = container.GetExportedValues<IModule>().ToDictionary(m => m.GetType().Name);
            foreach (var name in modules.Keys) {
                Initialize(name);
            }
        }
        void Initialize(string name) {
            // Marking the name before recursing makes a dependency cycle end quietly, with each
            // module initialized once. Prism instead rejects a cycle with
            // CyclicDependencyFoundException.
            if (!initialized.Add(name)) {
                return;
            }
            // A dependency that no export has throws KeyNotFoundException here.
            var module = modules[name];
            foreach (ModuleDependencyAttribute dependency in module.GetType().GetCustomAttributes(typeof(ModuleDependencyAttribute), false)) {
                Initialize(dependency.ModuleName);
            }
            module.Initialize();
        }
    }
}

namespace Microsoft.Practices.Prism.MefExtensions.Modularity {
    public class ModuleExportAttribute : ExportAttribute {
        /// <summary>
        /// The moduleType argument is ignored and only the IModule contract is exported, unlike
        /// Prism, which records it as ModuleType. Here module names come from GetType().Name in
        /// ModuleManager.
        /// </summary>
        public ModuleExportAttribute(Type moduleType) : base(typeof(IModule)) { }
    }
}

namespace Microsoft.Practices.Prism.Regions {
    public interface IRegionManager {
        IDictionary<string, Region> Regions { get; }
        void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
        void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback);
    }

    /// <summary>
    /// Prism's INavigationAware also has OnNavigatedFrom. Here no member is called on the view that
    /// is being left.
    /// </summary>
    public interface INavigationAware {
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedTo(NavigationContext navigationContext);
    }

    public interface IConfirmNavigationRequest : INavigationAware {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    public class NavigationContext {
        public NavigationContext(Uri uri) {
            var parts = uri.OriginalString.Split('?');
            Parameters = new UriQuery(parts.Length > 1 ? parts[1] : "");
        }
        public UriQuery Parameters { get; private set; }
    }

    public class NavigationResult {
        public NavigationResult(bool result) {
            Result = result;
        }
        public bool Result { get; private set; }
    }

    public class Region : INotifyPropertyChanged {
        object activeView;
        public event PropertyChangedEventHandler PropertyChanged;
        public ObservableCollection<object> Views { get; } = new ObservableCollection<object>();
        public object ActiveView {
            get { return activeView; }
            set {
                activeView = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("ActiveView"));
            }
        }
        /// <summary>
        /// Removing a view that the region does not hold does nothing in this stub, while Prism's
        /// Region.Remove throws ArgumentException.
        /// </summary>
        public void Remove(object view) {
            Views.Remove(view);
        }
    }

    public class RegionManager : IRegionManager {
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager));
        readonly CompositionContainer container;
        public RegionManager(CompositionContainer container) {
            this.container = container;
        }
        public IDictionary<string, Region> Regions { get; } = new Dictionary<string, Region>();
        public static IRegionManager GetRegionManager(DependencyObject target) {
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }
        public static void SetRegionManager(DependencyObject target, IRegionManager value) {
            target.SetValue(RegionManagerProperty, value);
        }
        public void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate) {
            // The delegate runs at once, and a region that has not been added throws
            // KeyNotFoundException. Prism instead keeps the registration and fills the region when
            // it is created.
            Add(Regions[regionName], getContentDelegate());
        }
        public void RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback) {
            var region = Regions[regionName];
            var context = new NavigationContext(source);
            // The answers are ANDed synchronously, and a view that never calls its callback counts
            // as agreeing. Prism waits for the callback before it navigates.
            bool confirmed = true;
            foreach (var active in Targets(region.ActiveView).OfType<IConfirmNavigationRequest>()) {
                active.ConfirmNavigationRequest(context, go => confirmed &= go);
            }
            if (!confirmed) {
                navigationCallback(new NavigationResult(false));
                return;
            }
            var view = region.Views.FirstOrDefault(v => Targets(v).Any(t => t.IsNavigationTarget(context)));
            if (view == null) {
                try {
                    view = container.GetExportedValueOrDefault<object>(source.OriginalString.Split('?')[0]);
                } catch (CompositionException) { }
                if (view == null) {
                    navigationCallback(new NavigationResult(false));
                    return;
                }
                Add(region, view);
            }
            region.ActiveView = view;
            foreach (var target in Targets(view)) {
                target.OnNavigatedTo(context);
            }
            navigationCallback(new NavigationResult(true));
        }
        void Add(Region region, object view) {
            region.Views.Add(view);
            var target = view as DependencyObject;
            if (target != null) {
                SetRegionManager(target, this);
            }
        }
        // The view and its view model are both asked.
        static IEnumerable<INavigationAware> Targets(object view) {
            return new[] { view, view is DependencyObject ? DataContext(view) : null }.OfType<INavigationAware>();
        }
        static object DataContext(object view) {
            var element = view as FrameworkElement;
            return element == null ? null : element.DataContext;
        }
    }
}
