/*
 * xUnit tests for the list, welcome and detail view models and for the stub region manager. The
 * test class itself stands in for the message box service, the view status and the region manager.
 * Messages are collected in shown, navigation requests in requested, and yes/no questions return
 * answer. xUnit makes a new instance for each test, so every test starts with empty lists and a
 * freshly written two-line disciples file in the working directory.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Windows;
using Cinch;
using Microsoft.Practices.Prism.Regions;
using Modules.DisciplesListModule;
using Modules.DisciplesListModule.ViewModels;
using Modules.WelcomeModule;
using Modules.WelcomeModule.ViewModels;
using Xunit;

public class Tests : IMessageBoxService, IViewAwareStatus, IRegionManager {
    readonly List<string> shown = new List<string>();
    readonly List<string> requested = new List<string>();
    CustomDialogResults answer;
    readonly string file = "TwoDisciples.txt";

    public Tests() {
        // Each line is first,last, as DisciplesListProvider splits it. The order matters because a
        // test picks the last entry, John Zebedee.
        File.WriteAllLines(file, new[] { "Simon,Peter", "John,Zebedee" });
    }

    [Fact]
    public void WelcomeGreetsOnFirstLoadOnly() {
        new WelcomeViewModel(this, this);
        // Raising the event directly throws NullReferenceException if nothing has subscribed, so
        // the test also needs the view model to subscribe. The single expected message means the
        // second load greets nothing.
        ViewLoaded();
        ViewLoaded();
        Assert.Equal(new[] { "WelcomeViewModel says hello" }, shown);
    }

    [Fact]
    public void CloseRemovesTheTabOnYesOnly() {
        var closer = new WelcomeViewModel(this, this);
        var regionManager = new RegionManager(new CompositionContainer());
        regionManager.Regions.Add("MainRegion", new Region());
        var tab = new object();
        regionManager.RegisterViewWithRegion("MainRegion", () => tab);
        // The region manager attached here to the View object is the one whose MainRegion holds
        // tab. The test's own IRegionManager returns null for Regions.
        RegionManager.SetRegionManager((DependencyObject)View, regionManager);
        // No must leave tab in place and Yes must remove it, with the same command executed on the
        // same tab both times.
        answer = CustomDialogResults.No;
        closer.CloseViewCommand.Execute(tab);
        Assert.Equal(new[] { tab }, regionManager.Regions["MainRegion"].Views);
        answer = CustomDialogResults.Yes;
        closer.CloseViewCommand.Execute(tab);
        Assert.Empty(regionManager.Regions["MainRegion"].Views);
    }

    [Fact]
    public void ChoosingADiscipleNavigatesToItsDetail() {
        new DetailModule(this, this).Initialize();
        // The provider answers synchronously, so Disciples is already filled when the constructor
        // returns, and Last() is John Zebedee.
        var list = new DisciplesListViewModel(new DisciplesListProvider(file), this);
        list.ShowDetailCommand.Execute(list.Disciples.Last());
        // The test's RequestNavigate records the URI and reports failure, which is why the error
        // message is expected. The query carries only the first name.
        Assert.Equal(new[] { "DetailView?FirstName=John" }, requested);
        Assert.Equal(new[] { "Could not load view" }, shown);
    }

    [Fact]
    public void DetailShowsTheDiscipleOfThatFirstName() {
        var detail = new DetailViewModel(new DisciplesListProvider(file), this);
        var raised = new List<string>();
        detail.PropertyChanged += (sender, e) => raised.Add(e.PropertyName);
        var john = Navigation("DetailView?FirstName=John");
        detail.OnNavigatedTo(john);
        Assert.Equal("John Zebedee", detail.DisplayName);
        // Navigating to John must raise exactly these two notifications, in this order.
        Assert.Equal(new[] { "CurrentDisciple", "DisplayName" }, raised);
        Assert.True(detail.IsNavigationTarget(john));
        Assert.False(detail.IsNavigationTarget(Navigation("DetailView?FirstName=Simon")));
        // Judas is not in the file, and the assertion then expects a null DisplayName.
        detail.OnNavigatedTo(Navigation("DetailView?FirstName=Judas"));
        Assert.Null(detail.DisplayName);
        var container = new CompositionContainer();
        container.ComposeExportedValue<object>("Elsewhere", this);
        var regionManager = new RegionManager(container);
        regionManager.Regions.Add("MainRegion", new Region { ActiveView = detail });
        // The region has no views, so the stub resolves the contract Elsewhere, which has no query
        // to cut, from the container. It adds this test object and makes it active. Success also
        // means that detail, the active view, did not veto.
        regionManager.RequestNavigate("MainRegion", new Uri("Elsewhere", UriKind.Relative), result => { });
        Assert.Same(this, regionManager.Regions["MainRegion"].ActiveView);
    }

    [Fact]
    public void DetailFetchesNothingWithoutAFirstNameAndShowsAFailure() {
        var detail = new DetailViewModel(new DisciplesListProvider(file + ".missing"), this);
        // Without a query the parsed UriQuery is empty, so FirstName is null and nothing may be
        // shown. The missing file only fails once a first name is given.
        detail.OnNavigatedTo(Navigation("DetailView"));
        Assert.Empty(shown);
        detail.OnNavigatedTo(Navigation("DetailView?FirstName=John"));
        // File.ReadAllLines throws for the missing file, the provider passes the exception to
        // errorCallback, and the single message shown must start with this text.
        Assert.StartsWith("there was a problem fetching the Disciples list", shown.Single());
    }

    static NavigationContext Navigation(string uri) {
        // A relative Uri keeps OriginalString exactly as written, and NavigationContext splits
        // that string at '?'.
        return new NavigationContext(new Uri(uri, UriKind.Relative));
    }

    public event Action ViewLoaded;
    public object View { get; } = new DependencyObject();
    public IDictionary<string, Region> Regions { get { return null; } }
    void IMessageBoxService.ShowError(string message) { shown.Add(message); }
    void IMessageBoxService.ShowInformation(string message) { shown.Add(message); }
    CustomDialogResults IMessageBoxService.ShowYesNo(string message, CustomDialogIcons icon) { return answer; }
    void IRegionManager.RegisterViewWithRegion(string regionName, Func<object> getContentDelegate) { }
    /// <summary>
    /// This fake records every request and always reports NavigationResult(false) without creating
    /// a view.
    /// </summary>
    void IRegionManager.RequestNavigate(string regionName, Uri source, Action<NavigationResult> navigationCallback) {
        requested.Add(source.OriginalString);
        navigationCallback(new NavigationResult(false));
    }
}
