using System.ComponentModel.Composition;
using System.Windows;
using Cinch;
using MEFedMVVM.ViewModelLocator;
using Microsoft.Practices.Prism.Regions;

namespace Modules.WelcomeModule.ViewModels
{
  /// <summary>
  /// NonShared gives every view that locates this view model a fresh instance with its own
  /// initialised flag.
  /// </summary>
  [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.NonShared)]
  [ExportViewModel("WelcomeViewModel")]
  public class WelcomeViewModel : ViewModelBase
  {
    private IMessageBoxService messageBoxService;
    private IViewAwareStatus viewAwareStatus;

    [ImportingConstructor]
    public WelcomeViewModel(IMessageBoxService messageBoxService,
                            IViewAwareStatus viewAwareStatus)
    {
      DisplayName = "hello";
      this.messageBoxService = messageBoxService;

      //In the view aware status service we check to make sure the view is loaded, this is required as we need to get the 
      //region manager from the active view
      this.viewAwareStatus = viewAwareStatus;
      // The region manager is read from the view in the close command, so the view must be loaded
      // first.
      this.viewAwareStatus.ViewLoaded += this.ViewAwareStatus_ViewLoaded;

      //Tell the user he can't close this tab
      IsCloseable = false;

      //Create the close view command
      CloseViewCommand = new SimpleCommand<object, object>(this.ExecuteCloseViewCommand);
    }

    /// <summary>
    /// Called back by the view aware status, 
    /// </summary>
    private void ViewAwareStatus_ViewLoaded()
    {
      // ViewLoaded can fire again when the tab is reloaded; this flag keeps the greeting to the
      // first load only.
      if (!initialised)
      {
        initialised = true;
        messageBoxService.ShowInformation(string.Format("WelcomeViewModel says {0}", DisplayName));
      }
    }

    /// <summary>
    /// Display name
    /// </summary>
    private string displayName;
    public string DisplayName
    {
      get { return displayName; }
      set { displayName = value; }
    }

    /// <summary>
    /// Close view command logic
    /// </summary>
    public SimpleCommand<object, object> CloseViewCommand
    {
      get;
      private set;
    }

    /// <summary>
    /// Confirm close of this view
    /// </summary>
    /// <param name="args"></param>
    private void ExecuteCloseViewCommand(object args)
    {
      //Ask the user if he wants to proceed with the close
      CustomDialogResults result = messageBoxService.ShowYesNo("Are you sure you want to close this tab?", CustomDialogIcons.Question);
      // Any answer other than Yes leaves the view in place.
      if (result == CustomDialogResults.Yes)
      {
        //get the region manager by using the view as a dependency object
        var regionManager = RegionManager.GetRegionManager((DependencyObject)viewAwareStatus.View);
        //use the region manager to get a reference to our region
        var region = regionManager.Regions["MainRegion"];
        //Remove this view from the region, this will close this tab.
        region.Remove(args);
      }
    }
    /// <summary>
    /// Per instance, so a second view model greets again on its first load.
    /// </summary>
    private bool initialised = false;
  }
}
