/*
 * Turns a mediator message carrying a selected disciple into navigation of the main region to the
 * detail view, with the disciple's first name as a query parameter. Failed navigation is reported
 * through the message box service. Initialize must run before any message can reach the sink.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using ApplicationCommon.Models;
using Cinch;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.MefExtensions.Modularity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace Modules.WelcomeModule {
    [ModuleDependency("DisciplesListModule")]
    [ModuleExport(typeof(DetailModule))]
    public class DetailModule : IModule{
        readonly IRegionManager _regionManager;
        readonly IMessageBoxService _messager;
        [ImportingConstructor]
        public DetailModule(IRegionManager regionManager, IMessageBoxService messager) {
            _regionManager = regionManager;
            _messager = messager;
        }
        public void Initialize() {
            // Registering this instance lets the mediator route the message named below to
            // OnShowDisciplesDetailMessage.
            Mediator.Instance.Register(this);
        }

        [MediatorMessageSink("ShowDisciplesDetailMessage")]
        public void OnShowDisciplesDetailMessage(DiscipleInfo currentDisciple) {
            UriQuery query = new UriQuery();
            query.Add("FirstName", currentDisciple.FirstName);
            // The view name plus the query string forms the relative URI, and the view model reads
            // FirstName back from the navigation parameters.
            _regionManager.RequestNavigate("MainRegion", new Uri("DetailView" + query.ToString(), UriKind.Relative),
                NavigationComplete);
        }

        private void NavigationComplete(NavigationResult navigateResult) {
            //If the navigation failed, tell the user.
            if (navigateResult.Result == false) {
                _messager.ShowError("Could not load view");
            }
        }
    }
}
