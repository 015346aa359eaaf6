/*
 * Headless UI tests for the dialogs behind ISimpleInteractions and for the toast and
 * application-manager services. Each test starts on HomeVM and takes the interactions from the
 * current page's view model. After each call the test runs queued UI work so the dialog opens. It
 * then finds the dialog as the one window owned by the main window and reads its message and
 * button texts in visual-tree order. Dialogs are answered by key presses or closed directly, and
 * the awaited results are checked.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.Headless;
using Avalonia.Headless.XUnit;
using Avalonia.Input;
using Avalonia.Threading;
using Avalonia.VisualTree;
using SolmeTix.Extended.Core;
using Xunit;

namespace SolmeTix.Extended.Avalonia.Tests;

public class InteractionTests
{
	private static (MainWindow, ISimpleInteractions) StartOnHome()
	{
		var window = TestApp.Start<HomeVM>();
		return (window, Service<IGlobalNavigationManager>.GetInstance().CurrentPageVM!.SimpleInteractions!);
	}

	/// <summary>
	/// The one open dialog over the main window, and the texts of its message and buttons.
	/// </summary>
	private static (Window, string[]) OpenDialog(Window window)
	{
		// Runs queued UI work so a dialog whose opening was posted is already in OwnedWindows.
		// Single throws if none or more than one is open.
		Dispatcher.UIThread.RunJobs();
		var dialog = window.OwnedWindows.Single();
		// Keeps only TextBox texts and button contents that are strings, in visual-tree order.
		// Other elements give null and are dropped.
		var texts = dialog.GetVisualDescendants().Select(v => (v as TextBox)?.Text ?? (v as Button)?.Content as string).OfType<string>();
		return (dialog, texts.ToArray());
	}

	private static void Press(Window dialog, Key key, PhysicalKey physicalKey)
	{
		dialog.KeyPress(key, RawInputModifiers.None, physicalKey, null);
		// Runs the work queued by the key press so the notification's result can complete before
		// it is awaited.
		Dispatcher.UIThread.RunJobs();
	}

	[AvaloniaFact]
	public async Task AskUserGivesAcceptForTheAcceptButtonAndDeclineOtherwise()
	{
		var (window, ui) = StartOnHome();

		var ask = ui.AskUser("Go on?", "Question", "No", "Yes");
		var (dialog, texts) = OpenDialog(window);
		Assert.Equal("Question", dialog.Title);
		// The accept button comes before the cancel button in tree order, even though the cancel
		// title is given first.
		Assert.Equal(["Go on?", "Yes", "No"], texts);
		Press(dialog, Key.Enter, PhysicalKey.Enter);
		Assert.Equal(NotificationResult.Accept, await ask.WaitForResult());

		ask = ui.AskUser("Go on?");
		(dialog, texts) = OpenDialog(window);
		// With no titles given, the dialog uses its default accept and cancel titles, in that
		// order.
		Assert.Equal(["Go on?", "Далее", "Отмена"], texts);
		Press(dialog, Key.Escape, PhysicalKey.Escape);
		Assert.Equal(NotificationResult.Decline, await ask.WaitForResult());

		ask = ui.AskUser("Go on?");
		// A notification closed through code, not by the user, completes with Failed.
		ask.Close();
		Assert.Equal(NotificationResult.Failed, await ask.WaitForResult());
	}

	[AvaloniaFact]
	public async Task ErrorWarningAndFastNotificationCompleteWhenClosed()
	{
		var (window, ui) = StartOnHome();

		var error = ui.ShowError("Broken", "Error");
		var (dialog, texts) = OpenDialog(window);
		Assert.Equal(["Broken", "Oк"], texts);
		dialog.Close();
		// Closing an error dialog through its window yields true; closing the notification itself,
		// tested at the end, yields false.
		Assert.True(await error.WaitForResult());

		var warning = ui.ShowWarning("Careful", acceptButtonTitle: "Fine");
		(dialog, texts) = OpenDialog(window);
		Assert.Equal(["Careful", "Fine"], texts);
		dialog.Close();
		Assert.True(await warning.WaitForResult());

		var notification = ui.ShowFastNotification("Done");
		(dialog, texts) = OpenDialog(window);
		Assert.Equal(["Done", "Oк"], texts);
		dialog.Close();
		// The result type carries no value, so only completion is checked.
		await notification.WaitForResult();

		error = ui.ShowError("Broken");
		error.Close();
		Assert.False(await error.WaitForResult());
	}

	[AvaloniaFact]
	public void ToastShowsFastNotificationOverMainWindow()
	{
		var (window, _) = StartOnHome();
		Service<IToastService>.GetInstance().ShowSimpleNotification("Saved");
		// The toast appears as a dialog owned by the main window and shows the message.
		Assert.Contains("Saved", OpenDialog(window).Item2);
	}

	[AvaloniaFact]
	public void ApplicationManagerGivesMainWindow()
	{
		var (window, _) = StartOnHome();
		Assert.Same(window, Service<IApplicationManager>.GetInstance().Application);
	}
}
