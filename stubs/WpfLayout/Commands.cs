// Stand-in for the WPF-style layout library's commands: a page's command bindings map a
// CommandKey to the page method that Executed names.
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace System.Windows.Input
{
	public delegate void ExecutedRoutedEventHandler(object sender, ExecutedRoutedEventArgs e);

	public class ExecutedRoutedEventArgs : RoutedEventArgs
	{
		public ExecutedRoutedEventArgs(object? originalSource, object? parameter) : base(originalSource) => Parameter = parameter;

		/// <summary>
		/// What the element hands the handler, such as an opened file; a handler of a copy button
		/// sets it to the text to copy.
		/// </summary>
		public object? Parameter { get; set; }
	}

	public class CommandBinding : ComponentBase
	{
		[CascadingParameter] public WpfLayout.Blazor.ICommandBindingContainer? Container { get; set; }
		[Parameter] public string CommandKey { get; set; } = "";
		[Parameter] public string Executed { get; set; } = "";

		public ExecutedRoutedEventHandler? Handler { get; internal set; }

		protected override void OnInitialized() => Container?.AddCommandBinding(this);
	}
}

namespace WpfLayout
{
	public enum FileDialogMode { None, Open, Copy }
}

namespace WpfLayout.Blazor
{
	public class CommandBindings : ComponentBase
	{
		[Parameter] public RenderFragment? ChildContent { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
	}

	public static class CommandBindingTree
	{
		public static void InitAndAddHandler(CommandBinding commandBinding, ICommandBindingContainer container)
		{
			var method = container.GetType().GetMethod(commandBinding.Executed, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null)
				commandBinding.Handler = method.CreateDelegate<ExecutedRoutedEventHandler>(container);
			container.CommandBindingList.Add(commandBinding);
		}

		/// <summary>
		/// Runs the command of the element's page; OriginalSource is the element.
		/// </summary>
		internal static ExecutedRoutedEventArgs? Execute(FrameworkElement source, string? commandKey, object? parameter = null)
		{
			if (source.Layout?.Parent is not ICommandBindingContainer container
				|| container.CommandBindingList.Find(binding => binding.CommandKey == commandKey)?.Handler is not { } handler)
				return null;
			var args = new ExecutedRoutedEventArgs(source, parameter);
			handler(container, args);
			return args;
		}
	}
}
