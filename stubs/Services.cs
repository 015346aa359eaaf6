// Stand-in for the unpublished core framework: the contracts of navigation, interactions and the application.
using System;
using System.Collections;
using System.Threading.Tasks;
using SystemExtensions;

namespace SolmeTix.Extended.Core;

public interface INavigationManager
{
	INavigationManager? ExternalManager { get; }
	ExtendedPageVM? CurrentPageVM { get; }
	object? CurrentView { get; }
	int ViewsCount { get; }
	bool HasAnyView { get; }
	object? FindView<T>(string? vmTag = null) where T : ExtendedPageVM, new();
	void ShowView<T>(NavParams navParameters = NavParams.IsRoot, TransitionStyle? transitionStyle = null, Action<IPageVMBundle>? inflateBundle = null, bool animated = true) where T : ExtendedPageVM, new();
	void ShowViews(ShowInfo[] viewInfos, NavParams navParameters = NavParams.IsRoot, TransitionStyle? transitionStyle = null, bool animated = true);
	void GoBackAndShowView<T>(bool addToBackStack, TransitionStyle? transitionStyle = null, Action<IPageVMBundle>? inflateBundle = null, bool animated = true) where T : ExtendedPageVM, new();
	void GoBackToAndShowView<BACK_TYPE, NEW_PAGE_TYPE>(bool addToBackStack, TransitionStyle? transitionStyle = null, string? vmTag = null, Action<IPageVMBundle>? inflateBundle = null, bool animated = true) where BACK_TYPE : ExtendedPageVM where NEW_PAGE_TYPE : ExtendedPageVM, new();
	void GoBack(Action<IPageVMBundle>? inflateBundle = null, bool animated = true);
	void GoBackTo<T>(string? vmTag = null, Action<IPageVMBundle>? inflateBundle = null, bool animated = true) where T : ExtendedPageVM;
	void GoBackToRoot(Action<IPageVMBundle>? inflateBundle = null, bool animated = true);
	void GoBackToRootAndShowView<T>(bool addToBackStack, TransitionStyle? transitionStyle = null, Action<IPageVMBundle>? inflateBundle = null, bool animated = true) where T : ExtendedPageVM, new();
	void Close(Action<IPageVMBundle>? inflateBundle = null);
}

public interface IGlobalNavigationManager : INavigationManager;

public static class AppContext
{
	public static IGlobalNavigationManager NavigationManager => Service<IGlobalNavigationManager>.GetInstance();
}

[Flags]
public enum NavParams
{
	IsRoot = 1,
	IsWeakPage = 2,
	ClearBackStack = 4,
}

public class TransitionStyle;

public class ShowInfo;

public interface ISimpleInteractions
{
	INotification<NotificationResult> AskUser(string message, string? title = null, string? cancelButtonTitle = null, string? acceptButtonTitle = null);
	INotification<bool?> ShowError(string message, string? title = null, string? acceptButtonTitle = null);
	INotification<TaskExtensionMethods.Void> ShowFastNotification(string message, string? title = null);
	INotification<bool?> ShowWarning(string message, string? title = null, string? acceptButtonTitle = null);
}

public interface INotification<T>
{
	void Close();
	Task<T> WaitForResult();
}

public enum NotificationResult
{
	Failed,
	Accept,
	Decline,
}

public interface IApplicationView
{
	ApplicationVM Model { get; }
	IDictionary LaunchOptions { get; }
	IKeyboardFrame InitializeKeyboard();
}

public interface IApplicationManager
{
	IApplicationView? Application { get; }
}

public interface IToastService
{
	void ShowSimpleNotification(string message);
}

public interface IKeyboardFrame : IFrame
{
	bool Editing { get; set; }
	event Action<ITextEditorFrame, EditorRequestType>? ActionRequested;
	IFrame? FocusedFrame { get; set; }
}

public interface ITextEditorFrame : IFrame;

public enum EditorRequestType;
