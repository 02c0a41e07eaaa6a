/*
 * A view model exported under the contract name DisciplesListViewModel, with a new instance made
 * for each import. It loads the disciple list once in its constructor and exposes a command that
 * broadcasts the chosen disciple through the Mediator under the key ShowDisciplesDetailMessage.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using ApplicationCommon.Models;
using Cinch;
using MEFedMVVM.ViewModelLocator;
using UIServiceContracts;

namespace Modules.DisciplesListModule.ViewModels {
    [ExportViewModel("DisciplesListViewModel")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DisciplesListViewModel : ViewModelBase {
        // The list is fetched before the view binds to it, so it raises no change.
        [ImportingConstructor]
        public DisciplesListViewModel(IDisciplesListProvider disciplesListProvider, IMessageBoxService messageBoxService) {
            ShowDetailCommand = new SimpleCommand<object, DiscipleInfo>(
                disciple => Mediator.Instance.NotifyColleagues("ShowDisciplesDetailMessage", disciple));
            // If loading fails, the provider's error message is shown and Disciples stays null.
            // The view then has nothing to list.
            disciplesListProvider.GetAll(disciples => Disciples = disciples, ex => messageBoxService.ShowError(ex.Message));
        }
        public string DisplayName { get { return "Disciples"; } }
        public IEnumerable<DiscipleInfo> Disciples { get; private set; }
        public SimpleCommand<object, DiscipleInfo> ShowDetailCommand { get; private set; }
    }
}
