/*
 * Registers a controller factory with a composition batch so that a page extension of type B is
 * attached to pages.
 */
using SolmeTix.Extended.AvaloniaUI.ExtensionBinding.Controllers;
using SolmeTix.Extended.Core;

namespace SolmeTix.Extended.AvaloniaUI.ExtensionBinding;

public static class AvaloniaCompositionExtensionMethods
{
	/// <summary>
	/// B must derive from T and have a parameterless constructor; isLazy is passed to the
	/// controller unchanged.
	/// </summary>
	public static void RegisterPageExtension<T, B>(this ICompositionBatch batch, bool isLazy = false)
		where B : T, IPageExtention, new()
		where T : class 
		=> batch.RegisterController(() => new PageExtendController<T, B>(isLazy));
}
