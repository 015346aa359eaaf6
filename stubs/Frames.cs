// Stand-in for the unpublished core framework: frames, view models, bundles and page lookup.
using System;
using System.Collections.Generic;
using System.Linq;
using SolmeTix.Trimming;

namespace SolmeTix.Extended.Core;

public interface IFrame
{
	void Attach(Type serviceType, Lazy<object> extention);
	void Detach(Type serviceType);
	T? GetExtention<T>() where T : class;
}

/// <summary>
/// Holds the extensions that controllers attach to it, by service type.
/// </summary>
public class Frame : IFrame
{
	private readonly Dictionary<Type, Lazy<object>> _extentions = new();

	public void Attach(Type serviceType, Lazy<object> extention) => _extentions[serviceType] = extention;
	public void Detach(Type serviceType) => _extentions.Remove(serviceType);
	public T? GetExtention<T>() where T : class
		=> _extentions.TryGetValue(typeof(T), out var extention) ? (T)extention.Value : null;
}

public class ExtendedPageVM : Frame
{
	public string? Tag { get; set; }
	public ISimpleInteractions? SimpleInteractions => GetExtention<ISimpleInteractions>();
	public INavigationManager? NavigationManager => GetExtention<INavigationManager>();

	public virtual void PassArguments(IPageVMBundle bundle) { }
	public virtual void ReturnArguments(IPageVMBundle bundle) { }
}

public class ApplicationVM : Frame;

public interface IPageVMBundle : IDictionary<string, object?>;

public static class PageHelper
{
	private sealed class PageVMBundle : Dictionary<string, object?>, IPageVMBundle;

	public static IPageVMBundle CreateBundle() => new PageVMBundle();

	public static string GetPageViewModelName(Type viewModelType)
		=> viewModelType.Name.EndsWith("VM") ? viewModelType.Name[..^2] : viewModelType.Name;

	public static string GetPageViewModelName<T>() => GetPageViewModelName(typeof(T));

	public static Type? FindPageViewType(string name)
		=> ReflectionTypes.All.FirstOrDefault(t => t.Name == name && t.IsDefined(typeof(PageViewAttribute), true));

	public static Type? FindAbstractViewType(string name) => ReflectionTypes.All.FirstOrDefault(t => t.Name == name);
}

[AttributeUsage(AttributeTargets.Class, Inherited = true)]
public sealed class PageViewAttribute : Attribute;

[AttributeUsage(AttributeTargets.Class)]
public sealed class IgnoreBindingInjectAttribute : Attribute;

[AttributeUsage(AttributeTargets.Class)]
public sealed class RunsBeforeAllAttribute : Attribute;

public interface IExtention
{
	void CleanUp();
}

public interface IExtendController
{
	void Bind(object view, IFrame frame);
	void Unbind();
}

/// <summary>
/// Bound to a view that is a TView, makes a B and attaches it to the frame as T, calling
/// OnExtended at once or, when lazy, the first time the frame is asked for T.
/// </summary>
public abstract class ExtendController<TView, T, B>(bool isLazy = false) : IExtendController
	where B : T, IExtention, new()
	where T : class
{
	private Lazy<object>? _extention;

	protected TView View { get; private set; } = default!;
	protected IFrame Frame { get; private set; } = default!;
	protected B Extention { get; private set; } = default!;

	protected abstract void OnExtended();

	public void Bind(object view, IFrame frame)
	{
		if (view is not TView typedView)
			return;
		View = typedView;
		Frame = frame;
		_extention = new Lazy<object>(() =>
		{
			Extention = new B();
			OnExtended();
			return Extention;
		});
		frame.Attach(typeof(T), _extention);
		if (!isLazy)
			_ = _extention.Value;
	}

	public void Unbind()
	{
		if (_extention == null)
			return;
		if (_extention.IsValueCreated)
			Extention.CleanUp();
		Frame.Detach(typeof(T));
		_extention = null;
	}
}
