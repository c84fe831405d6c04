/*
 * Wraps an Avalonia ProgressBar so a progress monitor can set a state and a fractional progress
 * from any thread. Each setter that runs off the UI thread posts itself to the dispatcher and
 * returns, so the control and the backing fields change only on the UI thread. Pause and Error
 * paint fixed colors, while Idle, Normal and Indefinite restore the foreground captured by the
 * constructor.
 */
using Avalonia.Media;
using Avalonia.Threading;
using BradaVan.Threading.Tasks;

namespace BradaVan.Desktop
{

	public class AvaloniaProgressBar : IProgressMonitor
	{
		private readonly Avalonia.Controls.ProgressBar bar;

		/// <summary>
		/// The Foreground color captured at construction when it was set locally as a solid brush;
		/// while null, ResetBarColor clears the local value so the styled foreground applies again.
		/// </summary>
		public Color? NormalColor { get; set; }

		public Color PauseColor { get; set; } = Color.FromRgb(218, 203, 38);

		public Color ErrorColor { get; set; } = Color.FromRgb(218, 38, 38);

		private ProgressState progressState;
		public ProgressState ProgressState
		{
			get => progressState;
			set
			{
				// Because the call is posted and not awaited, the getter can still return the old
				// state until the dispatcher runs it.
				if (!bar.CheckAccess())
				{
					Dispatcher.UIThread.InvokeAsync(() => ProgressState = value, DispatcherPriority.Normal);
					return;
				}
				// Only Idle also resets the value to zero; Normal keeps the current value.
				if (value == ProgressState.Idle)
				{
					ResetBarColor();
					bar.IsIndeterminate = false;
					bar.Value = 0.0;
				}
				else if (value == ProgressState.Normal)
				{
					ResetBarColor();
					bar.IsIndeterminate = false;
				}
				else if (value == ProgressState.Indefinite)
				{
					ResetBarColor();
					bar.IsIndeterminate = true;
				}
				else if (value == ProgressState.Pause)
				{
					bar.Foreground = new SolidColorBrush(PauseColor);
					bar.IsIndeterminate = false;
				}
				else if (value == ProgressState.Error)
				{
					bar.Foreground = new SolidColorBrush(ErrorColor);
					bar.IsIndeterminate = false;
				}
				progressState = value;
			}
		}

		private double progress;
		public double Progress
		{
			get => progress;
			set
			{
				if (!bar.CheckAccess())
				{
					Dispatcher.UIThread.InvokeAsync(() => Progress = value, DispatcherPriority.Normal);
					return;
				}
				// The value is a fraction scaled by Maximum and is not clamped: with Maximum 100,
				// setting 0.25 puts the bar at 25.
				bar.Value = value * bar.Maximum;
				progress = value;
			}
		}

		public AvaloniaProgressBar(Avalonia.Controls.ProgressBar bar)
		{
			this.bar = bar;
			if (this.bar.IsSet(Avalonia.Controls.Primitives.TemplatedControl.ForegroundProperty) &&
			    this.bar.Foreground is ISolidColorBrush brush)
			{
				NormalColor = brush.Color;
			}
		}

		private void ResetBarColor()
		{
			if (NormalColor != null)
				bar.Foreground = new SolidColorBrush(NormalColor.Value);
			else bar.ClearValue(Avalonia.Controls.Primitives.TemplatedControl.ForegroundProperty);
		}

		/// <summary>
		/// Each conversion builds a new wrapper, which captures the color again and shares no state
		/// with other wrappers of the same control.
		/// </summary>
		public static implicit operator AvaloniaProgressBar(Avalonia.Controls.ProgressBar bar) => new AvaloniaProgressBar(bar);

		public static implicit operator Avalonia.Controls.ProgressBar(AvaloniaProgressBar bar) => bar.bar;
	}

}
