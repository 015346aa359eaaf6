/*
 * Runs before other controllers, handing the extension the view and the frame cast to
 * ExtendedPageVM.
 */
using Avalonia.Controls;
using SolmeTix.Extended.Core;
using SystemExtensions;

namespace SolmeTix.Extended.AvaloniaUI.ExtensionBinding.Controllers;

[RunsBeforeAll]
public sealed class PageExtendController<T, B>(bool isLazy = false) : ExtendController<Control, T, B>(isLazy)
	where B : T, IPageExtention, new()
	where T : class
{
	/// <summary>
	/// If Frame is not an ExtendedPageVM, the extension receives null.
	/// </summary>
	protected override void OnExtended() 
		=> Extention.OnExtended(View, Frame as ExtendedPageVM);
}
