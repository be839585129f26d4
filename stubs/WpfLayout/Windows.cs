// Stand-in for the WPF-style layout library (System.Windows part): the value types, the
// constants the razor views name bare, routed event arguments and the application object.
using Microsoft.AspNetCore.Components;
using WpfLayout.Blazor;

namespace System.Windows;

public enum Visibility { Visible, Hidden, Collapsed }

public readonly struct Thickness : IEquatable<Thickness>
{
	public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }

	public Thickness(double left, double top, double right, double bottom)
	{
		Left = left;
		Top = top;
		Right = right;
		Bottom = bottom;
	}

	public double Left { get; }
	public double Top { get; }
	public double Right { get; }
	public double Bottom { get; }

	public static implicit operator Thickness(double uniform) => new(uniform);

	public bool Equals(Thickness other) => Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
	public override bool Equals(object? obj) => obj is Thickness other && Equals(other);
	public override int GetHashCode() => HashCode.Combine(Left, Top, Right, Bottom);
	public static bool operator ==(Thickness a, Thickness b) => a.Equals(b);
	public static bool operator !=(Thickness a, Thickness b) => !a.Equals(b);

	internal string ToCss() => $"{ValueHelper.Px(Top)} {ValueHelper.Px(Right)} {ValueHelper.Px(Bottom)} {ValueHelper.Px(Left)}";
}

public readonly struct CornerRadius
{
	public CornerRadius(double uniform) => Radius = uniform;

	public double Radius { get; }
}

/// <summary>
/// The values that the razor views write bare, such as <c>Alignment="new Alignment(Center, Center)"</c>.
/// </summary>
public static class Constants
{
	public const HorizontalAlignment Right = HorizontalAlignment.Right;
	public const VerticalAlignment Top = VerticalAlignment.Top;
	public static readonly CenterAlignment Center;
	public const Orientation Vertical = Orientation.Vertical;
	public const ScrollBarVisibility Disabled = ScrollBarVisibility.Disabled;
	public const Visibility Collapsed = Visibility.Collapsed;
}

/// <summary>
/// Center is both a horizontal and a vertical alignment.
/// </summary>
public readonly struct CenterAlignment
{
	public static implicit operator HorizontalAlignment(CenterAlignment center) => HorizontalAlignment.Center;
	public static implicit operator VerticalAlignment(CenterAlignment center) => VerticalAlignment.Center;
}

public class RoutedEventArgs : EventArgs
{
	public RoutedEventArgs(object? originalSource) => OriginalSource = originalSource;

	public object? OriginalSource { get; }
}

/// <summary>
/// The root component of an app is its application: the first page registered becomes its
/// MainWindow.
/// </summary>
public class Application : ComponentBase
{
	public Application() => Current = this;

	public static Application? Current { get; private set; }

	public ILayoutParent? MainWindow { get; set; }
}
