/*
 * Drives the page navigation manager through the main window and checks the page stack held in
 * NavigationFrame. The first test covers weak pages: a weak page of the same type is reused with
 * new arguments. It is dropped and unbound once a root page follows, along with a control bound
 * inside it, and ClearBackStack leaves a single page. The second test covers lookup by view-model
 * tag and going back, where the arguments given on the way back reach the revealed page's
 * ReturnArguments.
 */
using System;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using SolmeTix.Extended.AvaloniaUI;
using SolmeTix.Extended.Core;
using Xunit;

namespace SolmeTix.Extended.Avalonia.Tests;

public class NavigationTests
{
	[AvaloniaFact]
	public void ShowViewKeepsRootPagesAndDropsWeakOnes()
	{
		var window = TestApp.Start<HomeVM>();
		var nav = Service<IGlobalNavigationManager>.GetInstance().CurrentPageVM!.NavigationManager!;

		nav.ShowView<DetailVM>(NavParams.IsRoot, inflateBundle: b => b["tag"] = "first");
		nav.ShowView<HomeVM>(NavParams.IsWeakPage);
		var weak = (HomePage)nav.CurrentView!;
		var weakVM = (HomeVM)nav.CurrentPageVM!;
		var weakProbe = weakVM.Probe!;
		weak.Content = new Control();
		var childVM = new DetailVM();
		FrameBinder.Bind((Control)weak.Content, childVM);
		var childProbe = childVM.Probe!;
		// Three pages: the root Home, Detail "first" and the weak Home. The Detail beneath is
		// hidden.
		Assert.Equal(3, nav.ViewsCount);
		Assert.False(window.NavigationFrame.Children[1].IsVisible);

		nav.ShowView<HomeVM>(NavParams.IsWeakPage, inflateBundle: b => b["text"] = "again");
		// Still three, because the existing weak HomeVM page is shown again with the new bundle
		// instead of a new page being added.
		Assert.Equal(3, nav.ViewsCount);
		Assert.Same(weakVM, nav.CurrentPageVM);
		Assert.Equal("again", weakVM.Passed!["text"]);

		nav.ShowView<DetailVM>(NavParams.IsRoot);
		// Still three: the weak page is removed and the new Detail is added, leaving Home, Detail,
		// Detail.
		Assert.Equal(3, nav.ViewsCount);
		Assert.DoesNotContain(weak, window.NavigationFrame.Children);
		Assert.Null(weakVM.NavigationManager);
		Assert.Null(weakProbe.View);
		// Unbinding the weak page also reaches the control bound inside its content.
		Assert.Null(childProbe.View);

		nav.ShowView<DetailVM>(NavParams.IsRoot | NavParams.ClearBackStack);
		Assert.IsType<DetailVM>(Assert.IsType<DetailPage>(Assert.Single(window.NavigationFrame.Children)).ViewModel);
		Assert.True(nav.HasAnyView);
	}

	[AvaloniaFact]
	public void GoBackReturnsArgumentsToThePageUnderneath()
	{
		var window = TestApp.Start<HomeVM>();
		var home = (HomeVM)Service<IGlobalNavigationManager>.GetInstance().CurrentPageVM!;
		var nav = home.NavigationManager!;
		nav.ShowView<DetailVM>(NavParams.IsRoot, inflateBundle: b => b["tag"] = "first");
		nav.ShowView<DetailVM>(NavParams.IsRoot, inflateBundle: b => b["tag"] = "second");
		nav.ShowView<HomeVM>(NavParams.IsRoot);

		var first = (Control)nav.FindView<DetailVM>("first")!;
		Assert.Equal("first", first.GetViewModel()!.Tag);
		Assert.Null(nav.FindView<DetailVM>("none"));
		// With no tag, the bottom HomeVM page is found, not the one on top.
		Assert.Same(window.NavigationFrame.Children[0], nav.FindView<HomeVM>());

		nav.GoBackTo<DetailVM>("first", b => b["result"] = 1);
		// Going back to "first" removes the two pages above it, so four pages become two.
		Assert.Equal(2, nav.ViewsCount);
		Assert.True(first.IsVisible);
		Assert.Equal(1, first.GetViewModel<DetailVM>()!.Returned!["result"]);

		nav.GoBack(b => b["result"] = 2);
		Assert.Same(home, nav.CurrentPageVM);
		Assert.True(((Control)nav.CurrentView!).IsVisible);
		Assert.Equal(2, home.Returned!["result"]);
		// Going back to the root is not supported by this navigation manager and throws.
		Assert.Throws<NotSupportedException>(() => nav.GoBackToRoot());
	}
}
