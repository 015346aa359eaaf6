/*
 * Base page extension that keeps the attached view until CleanUp releases it.
 */
using Avalonia.Controls;
using SolmeTix.Extended.Core;

namespace SolmeTix.Extended.AvaloniaUI.ExtensionBinding;

public abstract class PageExtention : IPageExtention
{
	protected Control? Page { get; private set; }
	public virtual void OnExtended(Control view, ExtendedPageVM viewModel) 
		=> Page = view;

	/// <summary>
	/// Clearing Page releases the reference to the view, so the extension stops holding it.
	/// </summary>
	public virtual void CleanUp() 
		=> Page = null;
}
