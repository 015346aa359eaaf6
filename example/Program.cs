/*
 * Runs a small Avalonia desktop program that shows the library's page navigation. At startup the
 * App composes the library module, registers the pages and view models for lookup by type, and
 * puts HomeVM's page into MainWindow as the start view. HomePage builds its buttons in
 * OnInitialized. Most of them act through HomeVM's navigation and interaction extensions; the
 * toast uses a service. DetailPage shows the text passed to it and goes back with a new bundle.
 * HomeVM receives that bundle in ReturnArguments and reports it to the console and, through the
 * Reported event, to HomePage's result line.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Layout;
using Avalonia.Themes.Fluent;
using SolmeTix;
using SolmeTix.Extended.AvaloniaUI;
using SolmeTix.Extended.Core;
using SolmeTix.Trimming;

namespace Example;

public static class Program
{
	[STAThread]
	public static void Main(string[] args)
		=> AppBuilder.Configure<App>().UsePlatformDetect().StartWithClassicDesktopLifetime(args);
}

public class App : Application
{
	public override void Initialize() => Styles.Add(new FluentTheme());

	public override void OnFrameworkInitializationCompleted()
	{
		// Composed before any window or page exists, so the services and page extensions that the
		// module registers are there when the start view is bound.
		Composition.Compose(new SolmeTixExtendedAvaloniaModule());
		// Pages and view models are registered so navigation can find and create them by type,
		// pairing HomeVM with HomePage and DetailVM with DetailPage.
		foreach (var type in new[] { typeof(HomePage), typeof(HomeVM), typeof(DetailPage), typeof(DetailVM) })
			ReflectionTypes.Register(type);
		// Setting the window as the lifetime's MainWindow makes Avalonia show it once startup
		// completes, and makes it the window that the application manager reports.
		var window = new MainWindow();
		((IClassicDesktopStyleApplicationLifetime)ApplicationLifetime!).MainWindow = window;
		// Puts HomeVM's page into NavigationFrame as the single root page, with a HomeVM as its
		// view model.
		window.ShowStartView<HomeVM>();
		base.OnFrameworkInitializationCompleted();
	}
}

public class MainWindow : BindableWindow
{
	/// <summary>
	/// Pages are added to this Grid as children. Because the constructor sets it as Content, it is
	/// the part of the window that displays them.
	/// </summary>
	public override Grid NavigationFrame { get; } = new();

	public MainWindow()
	{
		Title = "Example";
		Width = 560;
		Height = 240;
		Content = NavigationFrame;
	}
}

public class HomeVM : ExtendedPageVM
{
	/// <summary>
	/// Lets the page show reports without the view model holding a reference to any control. It
	/// stays null until HomePage subscribes.
	/// </summary>
	public event Action<string>? Reported;

	public void Report(string text)
	{
		Console.WriteLine(text);
		Reported?.Invoke(text);
	}

	/// <summary>
	/// Runs when a page above goes back to this one. With the default text, Open and then Back give
	/// "Hello (back from Detail)", so the report reads "Returned: Hello (back from Detail)".
	/// </summary>
	public override void ReturnArguments(IPageVMBundle bundle) => Report($"Returned: {bundle["text"]}");
}

public class DetailVM : ExtendedPageVM
{
	public string? Text { get; private set; }

	/// <summary>
	/// The cast throws InvalidCastException if a non-string value is stored under "text". A null
	/// value leaves Text null.
	/// </summary>
	public override void PassArguments(IPageVMBundle bundle) => Text = (string?)bundle["text"];
}

public class HomePage : BindableControl
{
	private readonly TextBox _box = new() { Text = "Hello" };
	private readonly TextBlock _result = new();

	protected override void OnInitialized()
	{
		base.OnInitialized();
		// The ! assumes the page was given a HomeVM. Without one, the subscription on the next
		// line throws NullReferenceException.
		var vm = this.GetViewModel<HomeVM>()!;
		vm.Reported += text => _result.Text = text;
		var buttons = new StackPanel { Orientation = Orientation.Horizontal, Spacing = 8 };
		Content = new StackPanel { Margin = new Thickness(16), Spacing = 8, Children = { _box, buttons, _result } };
		// The bundle is filled when navigation runs, so it carries the box text at the time of the
		// click, not at the time the page was built.
		buttons.Children.AddButton("Open", () => vm.NavigationManager!.ShowView<DetailVM>(NavParams.IsRoot, inflateBundle: b => b["text"] = _box.Text));
		// Passing an async lambda as an Action makes it async void. The report is written only
		// after the dialog closes, for example "Ask: Accept" for the accept button or "Ask:
		// Decline" for Escape.
		buttons.Children.AddButton("Ask", async () => vm.Report($"Ask: {await vm.SimpleInteractions!.AskUser("Go on?", "Question").WaitForResult()}"));
		// Per the tests, closing the error dialog yields true, so this usually reports "Error
		// closed: True".
		buttons.Children.AddButton("Error", async () => vm.Report($"Error closed: {await vm.SimpleInteractions!.ShowError("Something went wrong", "Error").WaitForResult()}"));
		buttons.Children.AddButton("Toast", () =>
		{
			// The toast is a global service, not a page extension, so it does not depend on this
			// page being bound.
			Service<IToastService>.GetInstance().ShowSimpleNotification("A toast from Home");
			vm.Report("Toast shown");
		});
		buttons.Children.AddButton("Quit", () =>
		{
			vm.Report("Quit");
			vm.NavigationManager!.Close();
		});
	}
}

public class DetailPage : BindableControl
{
	protected override void OnInitialized()
	{
		base.OnInitialized();
		var vm = this.GetViewModel<DetailVM>()!;
		// Text is read once while the page is built, so it shows what PassArguments stored
		// beforehand and is not refreshed later.
		Console.WriteLine($"Detail shows: {vm.Text}");
		var panel = new StackPanel { Margin = new Thickness(16), Spacing = 8, Children = { new TextBlock { Text = $"Passed: {vm.Text}" } } };
		// The bundle built here reaches HomeVM.ReturnArguments with the passed text plus a suffix.
		panel.Children.AddButton("Back", () => vm.NavigationManager!.GoBack(b => b["text"] = $"{vm.Text} (back from Detail)"));
		Content = panel;
	}
}

public static class ControlsExtensions
{
	/// <summary>
	/// The Click handler drops the sender and event arguments and calls the Action with no
	/// arguments.
	/// </summary>
	public static void AddButton(this Controls children, string name, Action click)
	{
		var button = new Button { Content = name };
		button.Click += (_, _) => click();
		children.Add(button);
	}
}
