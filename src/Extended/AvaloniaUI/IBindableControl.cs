/*
 * Contracts for a control that binds to a page view model and for a window that hosts page
 * navigation.
 */
using Avalonia.Controls;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using System;

namespace SolmeTix.Extended.AvaloniaUI;

public interface IBindableControl
{
	public bool ShouldBindOnContextChanged { get; set; }
	public Core.ExtendedPageVM? ViewModel { get; set; }
	/// <summary>
	/// Because this member is internal, only code in this assembly can use it.
	/// </summary>
	internal Core.IPageVMBundle? Bundle { get; set; }
	public Type? ProvidedViewModelType { get; set; }
	/// <summary>
	/// Could be reset when view model attached
	/// </summary>
	public bool IsWeakPage { get; internal set; }
}

public interface IBindableWindow
{
	Grid NavigationFrame { get; }
	/// <summary>
	/// T must have a parameterless constructor.
	/// </summary>
	void ShowStartView<T>() where T : Core.ExtendedPageVM, new();
}
