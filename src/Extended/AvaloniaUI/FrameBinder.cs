/*
 * Stores, per view, the fresh controllers that Composition makes, after binding each one to the
 * view and frame. The ConditionalWeakTable does not keep views alive. Unbind removes the entry
 * before unbinding, so a repeated call does nothing. UnbindFrameWithChildren handles logical
 * descendants before the view itself.
 */
using Avalonia.Controls;
using Avalonia.LogicalTree;
using SolmeTix.Extended.Core;
using System.Linq;
using System.Runtime.CompilerServices;

namespace SolmeTix.Extended.AvaloniaUI;

/// <summary>
/// Binds the registered controllers to a view and its frame, so the frame gets its extensions.
/// </summary>
public static class FrameBinder
{
	private static readonly ConditionalWeakTable<Control, IExtendController[]> BoundControllers = new();

	public static void Bind(Control view, IFrame frame)
	{
		var controllers = Composition.CreateControllers();
		foreach (var controller in controllers)
			controller.Bind(view, frame);
		BoundControllers.AddOrUpdate(view, controllers);
	}

	public static void Unbind(Control view)
	{
		if (!BoundControllers.TryGetValue(view, out var controllers))
			return;
		BoundControllers.Remove(view);
		foreach (var controller in controllers)
			controller.Unbind();
	}

	public static void UnbindFrameWithChildren(this Control view)
	{
		foreach (var child in view.GetLogicalDescendants().OfType<Control>().ToArray())
			Unbind(child);
		Unbind(view);
	}
}
