/*
 * Registers three library types for reflection when the module loads, and supplies the Avalonia
 * side of a page-navigation framework: page controls that build and bind their own view models, a
 * window that hosts a navigation grid, and services registered into the composition container. The
 * back stack is the Children collection of the main window's NavigationFrame grid. The last child
 * is the visible current page, earlier pages are hidden, and pages flagged weak are dropped when
 * another page is shown or when going back. ShowView creates a page from the view model type,
 * gives it an optional bundle and appends it; BindableControl.OnInitialized then creates the view
 * model, passes the bundle and sets DataContext, which triggers FrameBinder binding.
 * PageNavigationManagerExtention forwards its navigation calls to the IGlobalNavigationManager
 * service.
 */
#pragma warning disable CS8632
#pragma warning disable CS8603
#pragma warning disable CS8974
#pragma warning disable CS8625
#pragma warning disable CS8600
#pragma warning disable CS8618
#pragma warning disable CS0169
#pragma warning disable CS1998
#pragma warning disable CS0108
#pragma warning disable CS8629
#pragma warning disable CS8602
#pragma warning disable CS8631
#pragma warning disable CS8604
#pragma warning disable CS8620
#pragma warning disable CA2255
using System;
using Avalonia.Data;
using SolmeTix;
using SolmeTix.Extended.Core;
using SolmeTix.Extended.AvaloniaUI;
using SolmeTix.Extended.AvaloniaUI.Extentions.Navigation;
using Avalonia.Controls;
using SolmeTix.Extended.AvaloniaUI.ExtensionBinding;
using SolmeTix.Extended.AvaloniaUI.Extentions.Interactions;
using SolmeTix.Extended.AvaloniaUI.Frames;
using SolmeTix.Extended.AvaloniaUI.Helpers;
using SolmeTix.Extended.AvaloniaUI.Services;
using MsBox.Avalonia;
using MsBox.Avalonia.Enums;
using System.Runtime.CompilerServices;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using System.Collections.Generic;
using System.Linq;

namespace SolmeTix.Generated
{
    internal static class ReflectionRegistration
    {
        /// <summary>
        /// A module initializer runs once when the assembly's module is first used, so these
        /// registrations exist before BindableControl.CreateViewModel or AvaloniaPageHelper resolve
        /// types through ReflectionTypes.Get.
        /// </summary>
        [ModuleInitializer]
        internal static void Initialize()
        {
            // throwOnError: true makes a type name that cannot be resolved throw during module
            // initialization instead of passing null to Register.
            SolmeTix.Trimming.ReflectionTypes.Register(global::System.Type.GetType("SolmeTix.Extended.AvaloniaUI.BindableControl, SolmeTix.Extended.Avalonia", throwOnError: true));
            SolmeTix.Trimming.ReflectionTypes.Register(global::System.Type.GetType("SolmeTix.Extended.AvaloniaUI.ExtensionBinding.Controllers.PageExtendController`2, SolmeTix.Extended.Avalonia", throwOnError: true));
            SolmeTix.Trimming.ReflectionTypes.Register(global::System.Type.GetType("SolmeTix.Extended.AvaloniaUI.Frames.AvaloniaKeyboardFrame, SolmeTix.Extended.Avalonia", throwOnError: true));
        }
    }
}
namespace SolmeTix.Extended.AvaloniaUI
{
    public static class AvaloniaExtensionMethods
    {
        /// <summary>
        /// Returns null both when the lifetime is not a classic desktop lifetime and when that
        /// lifetime has no main window set.
        /// </summary>
        public static Avalonia.Controls.Window? GetMainWindow(this Avalonia.Application application)
        {
            return (application.ApplicationLifetime as Avalonia.Controls.ApplicationLifetimes.IClassicDesktopStyleApplicationLifetime)?.MainWindow;
        }
        /// <summary>
        /// The 'as' cast yields null when DataContext is null or is not an ExtendedPageVM, so
        /// callers must handle null.
        /// </summary>
        public static SolmeTix.Extended.Core.ExtendedPageVM? GetViewModel(this Avalonia.Controls.Control page)
        {
            return page.DataContext as SolmeTix.Extended.Core.ExtendedPageVM;
        }
        public static T? GetViewModel<T>(this Avalonia.Controls.Control page) where T : global::SolmeTix.Extended.Core.ExtendedPageVM
        {
            return page.DataContext as T;
        }
    }
    /// <summary>
    /// Page control that creates its own view model when none was supplied and binds whatever
    /// ExtendedPageVM becomes its DataContext through FrameBinder.
    /// </summary>
    [global::SolmeTix.Trimming.KeepForReflectionAttribute]
    [global::SolmeTix.Extended.Core.PageViewAttribute]
    public class BindableControl : Avalonia.Controls.UserControl, IBindableControl
    {
        protected override void OnInitialized()
        {
            base.OnInitialized();
            // A view model is created only when nothing set DataContext beforehand; a caller that
            // assigns ViewModel before initialization keeps that instance, and Bundle is then
            // never applied.
            if (base.DataContext is null)
            {
                SolmeTix.Extended.Core.ExtendedPageVM viewModel = CreateViewModel();
                // With a bundle present and a null view model, the method returns without touching
                // DataContext. Without a bundle, a null view model is assigned, so DataContext
                // stays null.
                if (Bundle != null)
                {
                    if (viewModel == null)
                    {
                        return;
                    }
                    // Arguments go to the view model before it becomes DataContext, so the bundle
                    // data is already in place when OnDataContextChanged binds it.
                    viewModel.PassArguments(Bundle);
                }
                ViewModel = viewModel;
            }
        }
        /// <summary>
        /// Rebinds on every DataContext change unless the concrete type carries
        /// IgnoreBindingInjectAttribute. In that case only the base behaviour runs.
        /// </summary>
        protected override void OnDataContextChanged(global::System.EventArgs e)
        {
            if (!ShouldBindOnContextChanged)
            {
                base.OnDataContextChanged(e);
                return;
            }
            // Existing bindings are detached before the base call and before the new context is
            // bound, so a replaced view model does not stay bound next to the new one.
            global::SolmeTix.Extended.AvaloniaUI.FrameBinder.Unbind(this);
            base.OnDataContextChanged(e);
            if (base.DataContext is not null)
            {
                // The explicit cast throws InvalidCastException when DataContext is a non-null
                // object that is not an ExtendedPageVM.
                BindVM((SolmeTix.Extended.Core.ExtendedPageVM)base.DataContext);
            }
        }
        public bool ShouldBindOnContextChanged { get; set; }
        public Type ProvidedViewModelType { get; set; }
        /// <summary>
        /// Set by GlobalNavigationManager.ShowView before the page initializes and read once in
        /// OnInitialized.
        /// </summary>
        public IPageVMBundle? Bundle { get; set; }
        /// <summary>
        /// True when the page was shown without NavParams.IsRoot. Such pages are removed by
        /// RemoveWeakPagesExceptThis on the next ShowView, GoBack or GoBackTo.
        /// </summary>
        public bool IsWeakPage { get; set; }
        public BindableControl()
        {
            // inherit: false means the attribute counts only when declared on the runtime type
            // itself. A base class marked with it does not disable binding in subclasses.
            ShouldBindOnContextChanged = !GetType().IsDefined(typeof(global::SolmeTix.Extended.Core.IgnoreBindingInjectAttribute), inherit: false);
        }
        public global::SolmeTix.Extended.Core.ExtendedPageVM? ViewModel
        {
            get
            {
                // Reads DataContext through GetViewModel, so any context that is not an
                // ExtendedPageVM reads back as null.
                return this.GetViewModel();
            }
            set
            {
                DataContext = value;
            }
        }
        /// <summary>
        /// Resolves ProvidedViewModelType through ReflectionTypes.Get and calls its parameterless
        /// constructor. AvaloniaPageHelper.InstantiatePage sets that type; a control created any
        /// other way must set it or override this method.
        /// </summary>
        protected virtual SolmeTix.Extended.Core.ExtendedPageVM CreateViewModel()
        {
            if (ProvidedViewModelType is null)
            {
                throw new global::System.Exception("You should set ProvidedViewModelType for your BindableControl");
            }
            return (SolmeTix.Extended.Core.ExtendedPageVM)global::System.Activator.CreateInstance(global::SolmeTix.Trimming.ReflectionTypes.Get(ProvidedViewModelType));
        }
        protected virtual void BindVM(SolmeTix.Extended.Core.ExtendedPageVM viewModel)
        {
            global::SolmeTix.Extended.AvaloniaUI.FrameBinder.Bind(this, viewModel);
        }
    }
    /// <summary>
    /// Main window whose NavigationFrame grid holds the page stack that GlobalNavigationManager
    /// manipulates. The window binds its ApplicationVM during construction.
    /// </summary>
    public abstract class BindableWindow : Avalonia.Controls.Window, IBindableWindow, SolmeTix.Extended.Core.IApplicationView
    {
        public abstract Avalonia.Controls.Grid NavigationFrame { get; }
        public SolmeTix.Extended.Core.ApplicationVM Model { get; }
        public global::System.Collections.IDictionary LaunchOptions { get; }
        public BindableWindow(global::System.Collections.IDictionary? launchOptions = null)
        {
            // An empty dictionary replaces a null argument, so LaunchOptions is never null.
            LaunchOptions = launchOptions ?? new global::System.Collections.Generic.Dictionary<string, string>();
            // ProvideApplicationVM is virtual and called from the constructor. An override runs
            // before the derived class's constructor body, so fields set there are not yet
            // assigned.
            Model = ProvideApplicationVM();
            global::SolmeTix.Extended.AvaloniaUI.FrameBinder.Bind(this, Model);
        }
        protected virtual SolmeTix.Extended.Core.ApplicationVM ProvideApplicationVM()
        {
            return new global::SolmeTix.Extended.Core.ApplicationVM();
        }
        /// <summary>
        /// Shows T as a root page, so it is not weak and is not dropped by later weak-page cleanup.
        /// </summary>
        public void ShowStartView<T>() where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            global::System.Service<SolmeTix.Extended.Core.IGlobalNavigationManager>.GetInstance().ShowView<T>(NavParams.IsRoot);
        }
        public virtual SolmeTix.Extended.Core.IKeyboardFrame InitializeKeyboard()
        {
            return new global::SolmeTix.Extended.AvaloniaUI.Frames.AvaloniaKeyboardFrame();
        }
    }
    /// <summary>
    /// Registers factories for the navigation, application and toast services, plus the two page
    /// extensions that expose navigation and simple interactions to pages.
    /// </summary>
    public class SolmeTixExtendedAvaloniaModule : global::SolmeTix.Module
    {
        public override void RegisterServices(global::SolmeTix.ICompositionBatch batch)
        {
            batch.Register<SolmeTix.Extended.Core.IGlobalNavigationManager>(() => new SolmeTix.Extended.AvaloniaUI.Services.GlobalNavigationManager());
            batch.Register<SolmeTix.Extended.Core.IApplicationManager>(() => new SolmeTix.Extended.AvaloniaUI.Services.AvaloniaApplicationManager());
            batch.Register<SolmeTix.Extended.Core.IToastService>(() => new SolmeTix.Extended.AvaloniaUI.Services.AvaloniaToastService());
            batch.RegisterPageExtension<INavigationManager, global::SolmeTix.Extended.AvaloniaUI.Extentions.Navigation.PageNavigationManagerExtention>();
            batch.RegisterPageExtension<ISimpleInteractions, global::SolmeTix.Extended.AvaloniaUI.Extentions.Interactions.SimpleInteractionsExtention>();
        }
    }
}
namespace SolmeTix.Extended.AvaloniaUI.Services
{
    public class AvaloniaApplicationManager : SolmeTix.Extended.Core.IApplicationManager
    {
        public global::SolmeTix.Extended.Core.IApplicationView? Application
        {
            get
            {
                // The explicit cast throws InvalidCastException when the main window does not
                // implement IApplicationView, and gives null when there is no main window.
                return (SolmeTix.Extended.Core.IApplicationView?)global::Avalonia.Application.Current.GetMainWindow();
            }
        }
    }
}
namespace SolmeTix.Extended.AvaloniaUI.Services
{
    public class AvaloniaToastService : SolmeTix.Extended.Core.IToastService
    {
        public void ShowSimpleNotification(string message)
        {
            // Each step is null-conditional, so the call does nothing when there is no current
            // page or that page has no SimpleInteractions.
            SolmeTix.Extended.Core.AppContext.NavigationManager.CurrentPageVM?.SimpleInteractions?.ShowFastNotification(message);
        }
    }
}
namespace SolmeTix.Extended.AvaloniaUI.Services
{
    /// <summary>
    /// Treats the main window's NavigationFrame children as a stack: push with ShowView, pop with
    /// GoBack or GoBackTo, with weak pages cleaned up along the way.
    /// </summary>
    public class GlobalNavigationManager : SolmeTix.Extended.Core.IGlobalNavigationManager
    {
        /// <summary>
        /// Evaluated on every access. It is null when there is no application or the main window is
        /// not an IBindableWindow, which makes the properties below null or zero.
        /// </summary>
        private IBindableWindow? MainWindow => global::Avalonia.Application.Current?.GetMainWindow() as IBindableWindow;
        public global::SolmeTix.Extended.Core.INavigationManager? ExternalManager
        {
            get
            {
                return null;
            }
        }
        public global::SolmeTix.Extended.Core.INavigationManager CurrentManager
        {
            get
            {
                return this;
            }
        }
        public Avalonia.Controls.Control? CurrentControl
        {
            get
            {
                // The last child is the top of the stack and is the only visible page.
                return MainWindow?.NavigationFrame!.Children.LastOrDefault();
            }
        }
        public global::SolmeTix.Extended.Core.ExtendedPageVM? CurrentPageVM
        {
            get
            {
                return CurrentControl?.DataContext as global::SolmeTix.Extended.Core.ExtendedPageVM;
            }
        }
        public object? CurrentView
        {
            get
            {
                return CurrentControl;
            }
        }
        public int ViewsCount
        {
            get
            {
                // Zero when there is no bindable main window.
                return MainWindow?.NavigationFrame!.Children.Count ?? 0;
            }
        }
        public bool HasAnyView
        {
            get
            {
                return CurrentControl != null;
            }
        }
        /// <summary>
        /// With a null or whitespace vmTag, any view model assignable to T matches, including
        /// subclasses. Otherwise its Tag must also equal vmTag exactly.
        /// </summary>
        private bool Check<T>(Avalonia.Controls.Control control, string? vmTag) where T : global::SolmeTix.Extended.Core.ExtendedPageVM
        {
            var viewModel = control.DataContext as T;
            if (vmTag.IsNullOrWhiteSpace())
            {
                return viewModel != null;
            }
            else
            {
                return viewModel != null && viewModel.Tag == vmTag;
            }
        }
        private Avalonia.Controls.Control? FindControl<T>(string? vmTag) where T : global::SolmeTix.Extended.Core.ExtendedPageVM
        {
            // FirstOrDefault scans from the bottom of the stack, so the oldest match wins. For
            // example, with [A(tag "x"), B, A(tag "x")] the first A is returned.
            return MainWindow?.NavigationFrame!.Children.FirstOrDefault(p => Check<T>(p, vmTag));
        }
        public object? FindView<T>(string? vmTag = null) where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            return FindControl<T>(vmTag);
        }
        public void ShowView<T>(SolmeTix.Extended.Core.NavParams navParameters = SolmeTix.Extended.Core.NavParams.IsRoot, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            // Weak reuse: when the current page already has a T view model, the new bundle goes to
            // that view model and no page is pushed. With no inflateBundle, the bundle is null and
            // nothing is passed.
            if (navParameters.HasFlag(global::SolmeTix.Extended.Core.NavParams.IsWeakPage))
            {
                if (CurrentControl?.GetViewModel() is T oldVm)
                {
                    var bundle = global::SolmeTix.Extended.AvaloniaUI.Extentions.Navigation.BundleHelper.CreateBundle(inflateBundle, animated);
                    if (bundle != null)
                    {
                        oldVm.PassArguments(bundle);
                    }
                    return;
                }
            }
            // Throws when the instantiated page does not derive from BindableControl, since Bundle
            // and IsWeakPage are set on it below.
            var page = global::SolmeTix.Extended.AvaloniaUI.Helpers.AvaloniaPageHelper.InstantiatePage<T>() as BindableControl ?? throw new global::System.Exception("Page is not IBindableControl");
            page.IsWeakPage = !navParameters.HasFlag(global::SolmeTix.Extended.Core.NavParams.IsRoot);
            // The bundle is only stored here; OnInitialized passes it to the view model it
            // creates.
            page.Bundle = global::SolmeTix.Extended.AvaloniaUI.Extentions.Navigation.BundleHelper.CreateBundle(inflateBundle, animated);
            // The previous top page is hidden before the append. After Add, CurrentControl refers
            // to the new page.
            if (CurrentControl != null)
            {
                CurrentControl.IsVisible = false;
            }
            MainWindow!.NavigationFrame.Children.Add(page);
            // With stack [Root, W(weak)] and showing X: ClearBackStack gives [X]; otherwise only
            // weak pages are removed, giving [Root, X].
            if (navParameters.HasFlag(global::SolmeTix.Extended.Core.NavParams.ClearBackStack))
            {
                RemovePagesExceptThis(page);
            }
            else
            {
                RemoveWeakPagesExceptThis(page);
            }
        }
        public void ShowViews(SolmeTix.Extended.Core.ShowInfo[] viewInfos, SolmeTix.Extended.Core.NavParams navParameters = SolmeTix.Extended.Core.NavParams.IsRoot, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, bool animated = true)
        {
            throw new NotSupportedException();
        }
        public void GoBackAndShowView<T>(bool addToBackStack, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            throw new NotSupportedException();
        }
        public void GoBackToAndShowView<BACK_TYPE, NEW_PAGE_TYPE>(bool addToBackStack, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, string? vmTag = null, System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where BACK_TYPE : SolmeTix.Extended.Core.ExtendedPageVM where NEW_PAGE_TYPE : SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Weak pages other than the current one are removed first, so going back lands on the
        /// nearest non-weak page. For example, [A, W(weak), B] becomes [A, B], then B is popped and
        /// A is shown.
        /// </summary>
        public void GoBack(global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true)
        {
            RemoveWeakPagesExceptThis(CurrentControl as IBindableControl);
            var newBundle = BundleHelper.CreateBundle(inflateBundle, animated);
            var current = CurrentControl;
            // Bindings of the page and its children are released before it leaves the visual tree.
            current.UnbindFrameWithChildren();
            MainWindow!.NavigationFrame.Children.Remove(current);
            if (CurrentControl != null)
            {
                CurrentControl.IsVisible = true;
            }
            var viewModel = CurrentControl?.GetViewModel();
            if (viewModel == null)
            {
                return;
            }
            // The newly exposed view model receives ReturnArguments only when the caller supplied
            // an inflater. Otherwise it is just made visible.
            if (inflateBundle != null)
            {
                viewModel.ReturnArguments(newBundle);
            }
        }
        public void GoBackTo<T>(string? vmTag = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where T : global::SolmeTix.Extended.Core.ExtendedPageVM
        {
            RemoveWeakPagesExceptThis(CurrentControl as IBindableControl);
            // Weak pages are already gone at this point, so a weak page can never be the target.
            var backPage = FindControl<T>(vmTag);
            if (backPage == null)
            {
                // When no page matches, nothing else is removed and no page visibility changes.
                return;
            }
            var newBundle = BundleHelper.CreateBundle(inflateBundle, animated);
            // Takes every page above backPage. For example, [A, B, C, D] with backPage B gives [C,
            // D]. ToArray snapshots them because the removals below change Children.
            var removeItems = MainWindow?.NavigationFrame!.Children.SkipWhile(p => p != backPage).Skip(1).ToArray();
            for (int i = 0; i < removeItems!.Length; i++)
            {
                // backPage becomes the top only after the last item is removed, so it is made
                // visible and receives ReturnArguments once, at the end. If backPage is already on
                // top, the array is empty and nothing happens.
                if (i == removeItems.Length - 1)
                {
                    //last element
                    removeItems[i].UnbindFrameWithChildren();
                    MainWindow?.NavigationFrame!.Children.Remove(removeItems[i]);
                    if (CurrentControl != null)
                    {
                        CurrentControl.IsVisible = true;
                    }
                    var viewModel = CurrentControl?.GetViewModel();
                    if (viewModel == null)
                    {
                        return;
                    }
                    if (inflateBundle != null)
                    {
                        viewModel.ReturnArguments(newBundle);
                    }
                }
                else
                {
                    removeItems[i].UnbindFrameWithChildren();
                    MainWindow?.NavigationFrame!.Children.Remove(removeItems[i]);
                }
            }
        }
        public void GoBackToRoot(global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true)
        {
            throw new NotSupportedException();
        }
        public void GoBackToRootAndShowView<T>(bool addToBackStack, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Shuts the application down through the desktop lifetime. The bundle argument is not
        /// used, and nothing happens under other lifetimes.
        /// </summary>
        public void Close(global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null)
        {
            (Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime)?.Shutdown();
        }
        public void ShowDialogView<T>(SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Removes every weak page except the given one, comparing by reference. Cast throws if any
        /// child is not an IBindableControl, and ToArray keeps removals from altering the
        /// enumeration.
        /// </summary>
        private void RemoveWeakPagesExceptThis(IBindableControl? page)
        {
            foreach (var item in MainWindow!.NavigationFrame!.Children.Cast<IBindableControl>().ToArray())
            {
                if (page != item)
                {
                    if (item!.IsWeakPage)
                    {
                        if (item is not Avalonia.Controls.Control control) continue;
                        control.UnbindFrameWithChildren();
                        MainWindow!.NavigationFrame!.Children.Remove(control);
                    }
                }
            }
        }
        /// <summary>
        /// Same walk as RemoveWeakPagesExceptThis but removes every page other than the given one,
        /// leaving it as the only child.
        /// </summary>
        private void RemovePagesExceptThis(IBindableControl page)
        {
            foreach (var item in MainWindow!.NavigationFrame!.Children.Cast<IBindableControl>().ToArray())
            {
                if (page != item)
                {
                    if (item is not Avalonia.Controls.Control control) continue;
                    control.UnbindFrameWithChildren();
                    MainWindow!.NavigationFrame!.Children.Remove(control);
                }
            }
        }
    }
}
namespace SolmeTix.Extended.AvaloniaUI.Helpers
{
    public static class AvaloniaPageHelper
    {
        /// <summary>
        /// Looks up a view type named prefix, underscore, name. For example, prefix "Cell" and name
        /// "Item" give "Cell_Item". When no type is found, it returns a UserControl passed through
        /// AvaloniaXamlLoader.Load.
        /// </summary>
        public static Avalonia.Controls.Control InstantiateViewWithPrefix(string name, string prefix)
        {
            var type = global::SolmeTix.Extended.Core.PageHelper.FindAbstractViewType($"{prefix}_{name}");
            Console.WriteLine("type: " + type?.FullName);
            if (type != null)
            {
                return (Avalonia.Controls.Control)global::System.Activator.CreateInstance(global::SolmeTix.Trimming.ReflectionTypes.Get(type));
            }
            var res = new Avalonia.Controls.UserControl();
            Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(res);
            return res;
        }
        public static Avalonia.Controls.Control InstantiatePage(global::System.Type viewModelType)
        {
            // The page name is whatever GetPageViewModelName returns with "Page" appended. The
            // view model type is stored so CreateViewModel can build it later.
            var page = (InstantiatePage(global::SolmeTix.Extended.Core.PageHelper.GetPageViewModelName(viewModelType) + "Page") as IBindableControl) ?? throw new global::System.Exception("Page is not IBindableControl");
            page.ProvidedViewModelType = viewModelType;
            return page as Avalonia.Controls.Control;
        }
        public static Avalonia.Controls.Control InstantiatePage<T>() where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            var page = (InstantiatePage(global::SolmeTix.Extended.Core.PageHelper.GetPageViewModelName<T>() + "Page") as IBindableControl) ?? throw new global::System.Exception("Page is not IBindableControl");
            page.ProvidedViewModelType = typeof(T);
            return page as Avalonia.Controls.Control;
        }
        /// <summary>
        /// Creates the found page type through its parameterless constructor. When no type matches,
        /// it returns a plain BindableControl passed through AvaloniaXamlLoader.Load.
        /// </summary>
        public static Avalonia.Controls.Control InstantiatePage(string name)
        {
            var type = FindPageViewType(name);
            if (type != null)
            {
                return (Avalonia.Controls.Control)global::System.Activator.CreateInstance(global::SolmeTix.Trimming.ReflectionTypes.Get(type));
            }
            var res = new BindableControl();
            Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(res);
            return res;
        }
        public static global::System.Type? FindPageViewType(string typeName)
        {
            return global::SolmeTix.Extended.Core.PageHelper.FindPageViewType(typeName);
        }
    }
}
namespace SolmeTix.Extended.AvaloniaUI.Frames
{
    public class AvaloniaKeyboardFrame : Frame, SolmeTix.Extended.Core.IKeyboardFrame
    {
        public bool Editing { get; set; }
        public event Action<ITextEditorFrame, EditorRequestType>? ActionRequested;
        public IFrame? FocusedFrame { get; set; } = new Frame();
    }
}
namespace SolmeTix.Extended.AvaloniaUI.Extentions
{
    /// <summary>
    /// Notification handle whose WaitForResult task completes with the result fixed at construction
    /// once Close is called.
    /// </summary>
    public class NotificationShell<T> : SolmeTix.Extended.Core.INotification<T>
    {
        private readonly T _closeResult;
        public readonly global::System.Threading.Tasks.TaskCompletionSource<T> Awaiter = new global::System.Threading.Tasks.TaskCompletionSource<T>();
        public NotificationShell(T closeResult)
        {
            _closeResult = closeResult;
        }
        public Action? CloseDelegate { get; set; }
        /// <summary>
        /// TrySetResult keeps the first completion, so repeated Close calls do not throw, while
        /// CloseDelegate still runs on each call.
        /// </summary>
        public void Close()
        {
            Awaiter.TrySetResult(_closeResult);
            this.CloseDelegate?.Invoke();
        }
        public global::System.Threading.Tasks.Task<T> WaitForResult()
        {
            return Awaiter.Task;
        }
    }
}
namespace SolmeTix.Extended.AvaloniaUI.Extentions.Navigation
{
    public static class BundleHelper
    {
        /// <summary>
        /// Returns null when no inflater is given, which lets callers skip PassArguments or
        /// ReturnArguments. Otherwise the inflater fills a fresh bundle from
        /// PageHelper.CreateBundle.
        /// </summary>
        public static SolmeTix.Extended.Core.IPageVMBundle? CreateBundle(global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle, bool animated = true)
        {
            if (inflateBundle == null)
            {
                return null;
            }
            var bundle = SolmeTix.Extended.Core.PageHelper.CreateBundle();
            inflateBundle?.Invoke(bundle);
            return bundle;
        }
    }
    /// <summary>
    /// Page extension exposing INavigationManager to a page by delegating to the global navigation
    /// service. ExternalManager is the only member answered locally, with null.
    /// </summary>
    public class PageNavigationManagerExtention : global::SolmeTix.Extended.AvaloniaUI.ExtensionBinding.PageExtention, SolmeTix.Extended.Core.INavigationManager
    {
        /// <summary>
        /// Resolved from the service locator on every access rather than cached, so it uses
        /// whatever instance the container returns at call time.
        /// </summary>
        private SolmeTix.Extended.Core.IGlobalNavigationManager GlobalNavigationManager => global::System.Service<SolmeTix.Extended.Core.IGlobalNavigationManager>.GetInstance();
        public SolmeTix.Extended.Core.INavigationManager? ExternalManager
        {
            get
            {
                return null;
            }
        }
        public SolmeTix.Extended.Core.ExtendedPageVM? CurrentPageVM
        {
            get
            {
                return GlobalNavigationManager.CurrentPageVM;
            }
        }
        public object? CurrentView
        {
            get
            {
                return GlobalNavigationManager.CurrentView;
            }
        }
        public int ViewsCount
        {
            get
            {
                return GlobalNavigationManager.ViewsCount;
            }
        }
        public bool HasAnyView
        {
            get
            {
                return GlobalNavigationManager.HasAnyView;
            }
        }
        public object? FindView<T>(string? vmTag = null) where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            return GlobalNavigationManager.FindView<T>(vmTag);
        }
        public void ShowView<T>(SolmeTix.Extended.Core.NavParams navParameters = SolmeTix.Extended.Core.NavParams.IsRoot, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            GlobalNavigationManager.ShowView<T>(navParameters, transitionStyle, inflateBundle, animated);
        }
        public void ShowViews(SolmeTix.Extended.Core.ShowInfo[] viewInfos, SolmeTix.Extended.Core.NavParams navParameters = SolmeTix.Extended.Core.NavParams.IsRoot, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, bool animated = true)
        {
            GlobalNavigationManager.ShowViews(viewInfos, navParameters, transitionStyle, animated);
        }
        public void GoBackAndShowView<T>(bool addToBackStack, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            GlobalNavigationManager.GoBackAndShowView<T>(addToBackStack, transitionStyle, inflateBundle, animated);
        }
        public void GoBackToAndShowView<BACK_TYPE, NEW_PAGE_TYPE>(bool addToBackStack, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, string? vmTag = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where BACK_TYPE : SolmeTix.Extended.Core.ExtendedPageVM where NEW_PAGE_TYPE : SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            GlobalNavigationManager.GoBackToAndShowView<BACK_TYPE, NEW_PAGE_TYPE>(addToBackStack, transitionStyle, vmTag, inflateBundle, animated);
        }
        public void GoBack(global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true)
        {
            GlobalNavigationManager.GoBack(inflateBundle, animated);
        }
        public void GoBackTo<T>(string? vmTag = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where T : global::SolmeTix.Extended.Core.ExtendedPageVM
        {
            GlobalNavigationManager.GoBackTo<T>(vmTag, inflateBundle, animated);
        }
        public void GoBackToRoot(global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true)
        {
            GlobalNavigationManager.GoBackToRoot(inflateBundle, animated);
        }
        public void GoBackToRootAndShowView<T>(bool addToBackStack, SolmeTix.Extended.Core.TransitionStyle? transitionStyle = null, global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null, bool animated = true) where T : global::SolmeTix.Extended.Core.ExtendedPageVM, new()
        {
            GlobalNavigationManager.GoBackToRootAndShowView<T>(addToBackStack, transitionStyle, inflateBundle, animated);
        }
        public void Close(global::System.Action<SolmeTix.Extended.Core.IPageVMBundle>? inflateBundle = null)
        {
            GlobalNavigationManager.Close(inflateBundle);
        }
    }
}
