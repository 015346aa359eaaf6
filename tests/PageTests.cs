/*
 * Checks how pages and view models are bound when the navigation manager shows them. It covers the
 * start view as a single root page, a shown page's passed bundle and extensions, and rebinding
 * when a page's DataContext is replaced. It also checks that a page marked IgnoreBindingInject
 * gets no extensions, and that AvaloniaPageHelper creates pages by view-model type, by name and by
 * prefix.
 */
using System;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using Avalonia.Markup.Xaml;
using SolmeTix.Extended.AvaloniaUI;
using SolmeTix.Extended.AvaloniaUI.Frames;
using SolmeTix.Extended.AvaloniaUI.Helpers;
using SolmeTix.Extended.Core;
using Xunit;

namespace SolmeTix.Extended.Avalonia.Tests;

public class PageTests
{
	[AvaloniaFact]
	public void MainWindowShowsStartViewAsRoot()
	{
		var window = TestApp.Start<HomeVM>();

		var page = Assert.IsType<HomePage>(Assert.Single(window.NavigationFrame.Children));
		Assert.False(page.IsWeakPage);
		Assert.IsType<HomeVM>(page.ViewModel);
		Assert.NotNull(window.Model.GetExtention<INavigationManager>());
		// The test window has no launch options, and its keyboard frame is an
		// AvaloniaKeyboardFrame.
		Assert.Empty(window.LaunchOptions);
		Assert.IsType<AvaloniaKeyboardFrame>(window.InitializeKeyboard());
	}

	[AvaloniaFact]
	public void ShownPageGetsItsBoundViewModel()
	{
		TestApp.Start<HomeVM>();
		var home = (HomeVM)Service<IGlobalNavigationManager>.GetInstance().CurrentPageVM!;

		home.NavigationManager!.ShowView<DetailVM>(NavParams.IsRoot, inflateBundle: b => b["text"] = "hi");
		var detail = Assert.IsType<DetailVM>(home.NavigationManager.CurrentPageVM);
		Assert.Equal("hi", detail.Passed!["text"]);
		Assert.NotNull(detail.NavigationManager);
		Assert.NotNull(detail.SimpleInteractions);

		var page = (BindableControl)home.NavigationManager.CurrentView!;
		var probe = detail.Probe!;
		Assert.Same(page, probe.View);
		// Replacing the DataContext unbinds the old view model, whose probe loses the page, and
		// binds the new one to the same page.
		page.DataContext = new DetailVM();
		Assert.Null(probe.View);
		Assert.Same(page, page.GetViewModel<DetailVM>()!.Probe!.View);
	}

	[AvaloniaFact]
	public void IgnoredPageIsNotBound()
	{
		TestApp.Start<IgnoredVM>();

		var viewModel = Assert.IsType<IgnoredVM>(Service<IGlobalNavigationManager>.GetInstance().CurrentPageVM);
		Assert.Null(viewModel.NavigationManager);
		Assert.Null(viewModel.SimpleInteractions);
	}

	[AvaloniaFact]
	public void PageHelperFindsRegisteredTypes()
	{
		TestApp.Start<HomeVM>();
		var page = Assert.IsType<HomePage>(AvaloniaPageHelper.InstantiatePage(typeof(HomeVM)));
		Assert.Equal(typeof(HomeVM), page.ProvidedViewModelType);
		Assert.IsType<DetailPage>(AvaloniaPageHelper.InstantiatePage("DetailPage"));
		// The prefix and name are joined with an underscore, so "Tile" and "Home" give Tile_Home.
		Assert.IsType<Tile_Home>(AvaloniaPageHelper.InstantiateViewWithPrefix("Home", "Tile"));
		// An unknown page name ends in XamlLoadException rather than null.
		Assert.Throws<XamlLoadException>(() => AvaloniaPageHelper.InstantiatePage("NoPage"));
	}
}
