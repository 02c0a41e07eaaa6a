/*
 * View model for the detail view. When it is navigated to with a FirstName parameter, it asks the
 * disciples list provider for all disciples and keeps the one whose first name matches as
 * CurrentDisciple. It raises change notifications for that disciple and its display name.
 * IsNavigationTarget lets the region reuse an instance already showing the requested disciple, and
 * ConfirmNavigationRequest always lets navigation proceed. Provider failures are shown as an error
 * message.
 */
using System;
using System.Linq;
using ApplicationCommon.Models;
using Cinch;
using UIServiceContracts;
using MEFedMVVM.ViewModelLocator;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Collections.Generic;
namespace Modules.WelcomeModule.ViewModels {
    [ExportViewModel("DetailViewModel")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DetailViewModel : ViewModelBase, IConfirmNavigationRequest, INavigationAware{
        #region Fields
        IDisciplesListProvider disciplesListProvider;
        IMessageBoxService messageBoxService;
        DiscipleInfo currentDisciple;
        string displayName;
        string firstName;
        /// <summary>
        /// Static, so each set of event args is built once from its property expression and reused
        /// by every notification.
        /// </summary>
        static PropertyChangedEventArgs currentDiscipleArgs = ObservableHelper.CreateArgs<DetailViewModel>(x => x.CurrentDisciple);
        static PropertyChangedEventArgs displayNameArgs = ObservableHelper.CreateArgs<DetailViewModel>(x => x.DisplayName);
        #endregion
        #region Constructors
        [ImportingConstructor]
        public DetailViewModel(IDisciplesListProvider disciplesListProvider, IMessageBoxService messageBoxService) {
            this.disciplesListProvider = disciplesListProvider;
            this.messageBoxService = messageBoxService;
            this.IsCloseable= false;
        }
        #endregion

        public string DetailText { get; set; }
        public DiscipleInfo CurrentDisciple {
            get { return currentDisciple; }
            set {
                this.currentDisciple = value;
                // DisplayName has no setter; it is derived here from the disciple's ToString, or
                // null when the disciple is cleared, so both notifications are raised together.
                displayName = currentDisciple != null ? currentDisciple.ToString() : null;
                NotifyPropertyChanged(currentDiscipleArgs);
                NotifyPropertyChanged(displayNameArgs);
            }
        }/// <summary>
         /// The name of the disciple to be shown on this ViewModel
         /// </summary>
        public string DisplayName {
            get { return this.displayName; }
        }
        #region Methods
        private void ShowException(Exception ex) {
            messageBoxService.ShowError(string.Format("there was a problem fetching the Disciples list\r\nThis is the exception{0}", ex.ToString()));
        }
        private void ShowResults(IEnumerable<DiscipleInfo> results) {
            // SingleOrDefault gives null when no disciple matches, which clears the view; two
            // disciples with the same first name make it throw.
            this.CurrentDisciple = results.Where(d => d.FirstName == firstName).SingleOrDefault();
        }
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback) {
            // Always confirms, so leaving this view is never blocked.
            continuationCallback(true);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext) {
            // Example: if this instance shows a disciple whose first name is Anna and the request
            // carries FirstName=Anna, this returns true and the region reuses it.
            var requestedFirstName = navigationContext.Parameters["FirstName"];
            return (this.CurrentDisciple != null 
                && this.CurrentDisciple.FirstName.Equals(requestedFirstName));
        }
        /// <summary>
        /// Delegate to IDisciplesListProvider the task to fetch Disciples
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedTo(NavigationContext navigationContext) {
            // Kept in a field so ShowResults, called back by the provider, can match against it.
            this.firstName = navigationContext.Parameters["FirstName"];
            // The FirstName parameter may be missing, so we need to check it first.
            if (!string.IsNullOrEmpty(this.firstName)) {
                disciplesListProvider.GetAll(ShowResults, ShowException);
            }
        }
        /// <summary>
        /// Nothing to do here since it is readonly view
        /// </summary>
        /// <param name="navigationContext"></param>
        public void OnNavigatedFrom(NavigationContext navigationContext) {
            
        }
        #endregion
    }
}
