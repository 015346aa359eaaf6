/*
 * Sets up the headless Avalonia app that all tests share, plus the pages, view models and probe
 * extension they use. Start<T> composes the library module with ProbeModule and registers the test
 * types for lookup. It then makes a MainWindow the lifetime's main window, shows it and puts T's
 * page in as start view. TestVM records the bundles given to PassArguments and ReturnArguments and
 * exposes the probe, so tests can check arguments and binding state.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Headless;
using Avalonia.Themes.Fluent;
using SolmeTix;
using SolmeTix.Extended.AvaloniaUI;
using SolmeTix.Extended.AvaloniaUI.ExtensionBinding;
using SolmeTix.Extended.Core;
using SolmeTix.Trimming;
using SolmeTix.Extended.Avalonia.Tests;

[assembly: AvaloniaTestApplication(typeof(TestApp))]

namespace SolmeTix.Extended.Avalonia.Tests;

public class TestApp : Application
{
	/// <summary>
	/// Headless drawing lets windows and dialogs be created and laid out without a real display.
	/// </summary>
	public static AppBuilder BuildAvaloniaApp() => AppBuilder.Configure<TestApp>()
		.UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = true });

	public override void Initialize() => Styles.Add(new FluentTheme());

	public override void RegisterServices()
	{
		// Supplies a desktop lifetime when none is set, because Start casts ApplicationLifetime to
		// IClassicDesktopStyleApplicationLifetime and would fail on null.
		ApplicationLifetime ??= new ClassicDesktopStyleApplicationLifetime();
		base.RegisterServices();
	}

	/// <summary>
	/// Starts the library as a program does: modules composed, pages registered, main window shown
	/// with T's page as its start view.
	/// </summary>
	public static MainWindow Start<T>() where T : ExtendedPageVM, new()
	{
		// Runs on every Start call, so each test composes and registers afresh before its window
		// is built.
		Composition.Compose(new SolmeTixExtendedAvaloniaModule(), new ProbeModule());
		foreach (var type in new[] { typeof(HomePage), typeof(HomeVM), typeof(DetailPage), typeof(DetailVM), typeof(IgnoredPage), typeof(IgnoredVM), typeof(Tile_Home) })
			ReflectionTypes.Register(type);
		var window = new MainWindow();
		((IClassicDesktopStyleApplicationLifetime)Current!.ApplicationLifetime!).MainWindow = window;
		// Shown explicitly, because nothing here starts the lifetime that would show MainWindow.
		window.Show();
		window.ShowStartView<T>();
		return window;
	}
}

public class MainWindow : BindableWindow
{
	public override Grid NavigationFrame { get; } = new();
	public MainWindow() => Content = NavigationFrame;
}

/// <summary>
/// A program's own lazy page extension; it shows whether a page is bound.
/// </summary>
public interface IPageProbe
{
	Control? View { get; }
}

public class PageProbe : PageExtention, IPageProbe
{
	/// <summary>
	/// Gives the page this extension belongs to. The tests expect null once the page is unbound.
	/// </summary>
	public Control? View => Page;
}

public class ProbeModule : Module
{
	/// <summary>
	/// Registered as lazy, so a PageProbe is made only when a view model first asks for IPageProbe.
	/// </summary>
	public override void RegisterServices(ICompositionBatch batch) => batch.RegisterPageExtension<IPageProbe, PageProbe>(isLazy: true);
}

public class TestVM : ExtendedPageVM
{
	public IPageVMBundle? Passed { get; private set; }
	public IPageVMBundle? Returned { get; private set; }
	public IPageProbe? Probe => GetExtention<IPageProbe>();

	public override void PassArguments(IPageVMBundle bundle)
	{
		Passed = bundle;
		// Tag changes only when the bundle has a "tag" entry. A non-string value there throws on
		// the cast.
		Tag = bundle.TryGetValue("tag", out var tag) ? (string?)tag : Tag;
	}

	public override void ReturnArguments(IPageVMBundle bundle) => Returned = bundle;
}

public class HomeVM : TestVM;
public class HomePage : BindableControl;
public class DetailVM : TestVM;
public class DetailPage : BindableControl;
public class IgnoredVM : TestVM;
/// <summary>
/// Pages with this attribute are not bound, so IgnoredVM gets neither navigation nor interactions.
/// </summary>
[IgnoreBindingInject]
public class IgnoredPage : BindableControl;
/// <summary>
/// A plain Control with no view model, found only through its "Tile" prefix and "Home" name.
/// </summary>
public class Tile_Home : Control;
