/*
 * A progress dialog that acts as the ITaskMonitor of its own ProgressManager: messages arrive
 * through OnMessageSent and progress state goes to the wrapped AvaloniaProgressBar. When the
 * manager reports all tasks completed, the dialog disposes it and closes; both paths marshal to
 * the UI thread when called from another thread. The cancel button disables itself and disposes
 * the manager.
 */
using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Threading;
using BradaVan.Threading.Tasks;

namespace BradaVan.Desktop.Dialogs;

public partial class TaskDialog : Dialog, ITaskMonitor
{
	private readonly AvaloniaProgressBar progressBar;

	public string Subtitle
	{
		get => SubtitleText.Text;
		set => SubtitleText.Text = value;
	}

	public string Text
	{
		get => MainText.Text;
		set => MainText.Text = value;
	}

	public ProgressState ProgressState
	{
		get => progressBar.ProgressState;
		set => progressBar.ProgressState = value;
	}

	public double Progress
	{
		get => progressBar.Progress;
		set => progressBar.Progress = value;
	}

	public ProgressManager Tasks { get; } = new();

	public TaskDialog()
	{
		if (!Design.IsDesignMode)
			throw new InvalidOperationException("This constructor should only be used by the designer");

		InitializeComponent();
		progressBar = (AvaloniaProgressBar)Bar;
	}

	public TaskDialog(string title, string? subtitle = null, string? message = null)
	{
		InitializeComponent();

		Text = message;
		Title = title;
		Subtitle = subtitle;

		progressBar = (AvaloniaProgressBar)Bar;
		Tasks.AddMonitor(this);
		// This event may be raised off the UI thread, which is why Dispose re-posts itself through
		// the dispatcher.
		Tasks.TasksCompleted += Dispose;
	}

	public void OnMessageSent(string message)
	{
		if (CheckAccess())
		    Text = message;
		else
		    Dispatcher.UIThread.InvokeAsync(() => Text = message, DispatcherPriority.Normal);
	}

	protected override void OnHostAttached(IDialogHost? host)
	{
		base.OnHostAttached(host);

		if (host is null)
			return;

		TitleText.IsVisible = host.DialogEmbedTitle;
	}

	protected override void OnTitleChanged(string? title)
	{
		base.OnTitleChanged(title);

		TitleText.Content = title;
	}

	private void OnDialogOpened(object? sender, EventArgs e)
	{
		// Freezes the panel at its opened width so later, longer messages wrap instead of widening
		// the dialog.
		if (Bounds.Width > 0)
		{
			ScrollPanel.MinWidth = Bounds.Width;
			ScrollPanel.MaxWidth = ScrollPanel.MinWidth;
		}
	}

	private void CancelTasks(object? sender, RoutedEventArgs e)
	{
		// Disabled first so the button cannot be pressed again while the manager is disposed.
		Cancel.IsEnabled = false;
		Tasks.Dispose();
	}

	private void Dispose()
	{
		if (CheckAccess())
		{
		    Tasks.Dispose();
		    Close();
		}
		else
		    Dispatcher.UIThread.InvokeAsync(Dispose, DispatcherPriority.Normal);
	}
}
