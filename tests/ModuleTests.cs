/*
 * Checks that composing SolmeTixExtendedAvaloniaModule with ProbeModule gives the library's
 * concrete services. Also checks that FrameBinder attaches the page extensions to a view model
 * bound to a plain Control, and removes them on Unbind. The lazy probe shows through View whether
 * the page is still bound. The second test finds library types in ReflectionTypes that no test
 * registers itself.
 */
using System;
using Avalonia.Controls;
using Avalonia.Headless.XUnit;
using SolmeTix.Extended.AvaloniaUI;
using SolmeTix.Extended.AvaloniaUI.ExtensionBinding.Controllers;
using SolmeTix.Extended.AvaloniaUI.Extentions.Interactions;
using SolmeTix.Extended.AvaloniaUI.Extentions.Navigation;
using SolmeTix.Extended.AvaloniaUI.Frames;
using SolmeTix.Extended.AvaloniaUI.Services;
using SolmeTix.Extended.Core;
using SolmeTix.Trimming;
using Xunit;

namespace SolmeTix.Extended.Avalonia.Tests;

public class ModuleTests
{
	[AvaloniaFact]
	public void ComposedModuleGivesServicesAndPageExtensions()
	{
		Composition.Compose(new SolmeTixExtendedAvaloniaModule(), new ProbeModule());
		Assert.IsType<GlobalNavigationManager>(Service<IGlobalNavigationManager>.GetInstance());
		Assert.IsType<AvaloniaApplicationManager>(Service<IApplicationManager>.GetInstance());
		Assert.IsType<AvaloniaToastService>(Service<IToastService>.GetInstance());

		var view = new Control();
		var viewModel = new HomeVM();
		FrameBinder.Bind(view, viewModel);
		Assert.IsType<PageNavigationManagerExtention>(viewModel.NavigationManager);
		Assert.IsType<SimpleInteractionsExtention>(viewModel.SimpleInteractions);
		Assert.Same(view, viewModel.Probe!.View);

		// Kept in a local because after Unbind the view model no longer returns its extensions.
		var probe = viewModel.Probe;
		FrameBinder.Unbind(view);
		Assert.Null(probe.View);
		Assert.Null(viewModel.NavigationManager);
	}

	[AvaloniaFact]
	public void ModuleInitializerRegistersTypesForReflection()
	{
		Assert.Equal(typeof(BindableControl), ReflectionTypes.Get(typeof(BindableControl)));
		Assert.Equal(typeof(PageExtendController<,>), ReflectionTypes.Get(typeof(PageExtendController<,>)));
		Assert.Equal(typeof(AvaloniaKeyboardFrame), ReflectionTypes.Get(typeof(AvaloniaKeyboardFrame)));
	}
}
