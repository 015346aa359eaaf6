/*
 * Shows modal message boxes over the application's main window and reports each outcome through a
 * NotificationShell that callers can await. Each public method builds its own MsBox parameter set,
 * creates the box, brings the main window forward if it is minimized, and then opens the box as a
 * dialog owned by that window. When the dialog closes, a continuation completes the shell's
 * awaiter with the method's result. If there is no main window, no box is shown, and the shell is
 * returned holding only the value passed to its constructor.
 */
using Avalonia;
using Avalonia.Controls;
using SolmeTix.Extended.AvaloniaUI.ExtensionBinding;
using SolmeTix.Extended.Core;
using MsBox.Avalonia;
using MsBox.Avalonia.Models;
using System;
using SystemExtensions;

namespace SolmeTix.Extended.AvaloniaUI.Extentions.Interactions
{
	/// <summary>
	/// Not thread safety implemented.
	/// May be changed in future.
	/// </summary>
	public class SimpleInteractionsExtention : PageExtention, ISimpleInteractions
	{
		/// <summary>
		/// This is looked up again on every access, so the checks and calls below may each see a
		/// different window.
		/// </summary>
		private Window? MainWindow => Application.Current?.GetMainWindow();
		
		public INotification<NotificationResult> AskUser(string message, string? title = null, 
			string? cancelButtonTitle = null, string? acceptButtonTitle = null)
		{
			// Failed is the value passed to the shell's constructor, and it is what the caller
			// gets when no dialog is shown.
			var shell = new NotificationShell<NotificationResult>(NotificationResult.Failed);

			var messageBoxCustomParams = new MsBox.Avalonia.Dto.MessageBoxCustomParams
			{
				ContentTitle = title,
				ContentMessage = message,
				Icon = MsBox.Avalonia.Enums.Icon.None,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				CanResize = false,
				MaxWidth = 460,
				MaxHeight = 800,
				SizeToContent = SizeToContent.WidthAndHeight,
				ShowInCenter = true,
				Topmost = true,
				ButtonDefinitions =
				[
					new ButtonDefinition { Name = acceptButtonTitle??"Далее", IsDefault = true },
					new ButtonDefinition { Name = cancelButtonTitle??"Отмена", IsCancel = true },
				]
			};

			var customBox = MessageBoxManager.GetMessageBoxCustom(messageBoxCustomParams);

			// Without an owner window, nothing here completes the awaiter.
			if (MainWindow != null)
			{
				ShowWindowIfNeeded();

				// The dialog returns the name of the clicked button. Only a match with the accept
				// label gives Accept, and any other result gives Decline. For example, with the
				// default labels, clicking the cancel button gives Decline.
				customBox.ShowWindowDialogAsync(MainWindow)
					.ContinueWith(t => shell.Awaiter
						.TrySetResult(t.Result == (acceptButtonTitle ?? "Далее") ? NotificationResult.Accept : NotificationResult.Decline));
			}

			return shell;
		}

		public INotification<bool?> ShowError(string message, string? title = null,
			string? acceptButtonTitle = null)
		{
			// Any closing of the dialog completes the shell with true, whichever way it was
			// closed.
			var shell = new NotificationShell<bool?>(false);

			var messageBoxCustomParams = new MsBox.Avalonia.Dto.MessageBoxCustomParams
			{
				ContentTitle = title,
				ContentMessage = message,
				Icon = MsBox.Avalonia.Enums.Icon.None,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				CanResize = false,
				MaxWidth = 460,
				MaxHeight = 800,
				SizeToContent = SizeToContent.WidthAndHeight,
				ShowInCenter = true,
				Topmost = false,
				ButtonDefinitions = [new ButtonDefinition { Name = acceptButtonTitle??"Oк" }],
			};

			var customBox = MessageBoxManager.GetMessageBoxCustom(messageBoxCustomParams);

			if (MainWindow != null)
			{
				ShowWindowIfNeeded();

				customBox.ShowWindowDialogAsync(MainWindow)
					.ContinueWith(t => shell.Awaiter.TrySetResult(true));
			}

			return shell;
		}

		public INotification<TaskExtensionMethods.Void> ShowFastNotification(string message, string? title = null)
		{
			// The Void result only signals that the dialog has closed.
			var shell = new NotificationShell<TaskExtensionMethods.Void>(default);

			var messageBoxCustomParams = new MsBox.Avalonia.Dto.MessageBoxCustomParams
			{
				ContentTitle = title,
				ContentMessage = message,
				Icon = MsBox.Avalonia.Enums.Icon.None,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				CanResize = false,
				MaxWidth = 460,
				MaxHeight = 800,
				SizeToContent = SizeToContent.WidthAndHeight,
				ShowInCenter = true,
				Topmost = false,
				ButtonDefinitions = [new ButtonDefinition { Name = "Oк" }],
			};

			var customBox = MessageBoxManager.GetMessageBoxCustom(messageBoxCustomParams);

			if (MainWindow != null)
			{
				ShowWindowIfNeeded();

				customBox.ShowWindowDialogAsync(MainWindow)
					.ContinueWith(t => shell.Awaiter.TrySetResult(default(TaskExtensionMethods.Void)));
			}

			return shell;
		}

		/// <summary>
		/// Warnings use the same dialog and result as errors.
		/// </summary>
		public INotification<bool?> ShowWarning(string message, string? title = null,
			string? acceptButtonTitle = null) => ShowError(message, title, acceptButtonTitle);

		/// <summary>
		/// Restores the main window from minimized and activates it, so the owned dialog can be
		/// seen.
		/// </summary>
		private void ShowWindowIfNeeded()
		{
			if (MainWindow?.WindowState == WindowState.Minimized)
				MainWindow.WindowState = WindowState.Normal;

			MainWindow?.Activate();
		}
	}
}
