/*
 * Contract for extensions that receive a page view and its view model.
 */
using Avalonia.Controls;
using SolmeTix.Extended.Core;

namespace SolmeTix.Extended.AvaloniaUI.ExtensionBinding;

public interface IPageExtention : IExtention
{
	void OnExtended(Control view, ExtendedPageVM viewModel);
}
