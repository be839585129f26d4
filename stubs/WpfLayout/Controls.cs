// Stand-in for the WPF-style layout library's controls: text, input, buttons, images, presenters,
// toggles, links and the context menu that a view model builds.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using WpfLayout;
using WpfLayout.Blazor;

namespace System.Windows.Controls
{
	public class TextBlock : FrameworkElement
	{
		object? foreground;

		[Parameter] public string? TextInit { get; set; }
		[Parameter] public string? TextBinding { get; set; }
		[Parameter] public string? FontWeight { get; set; }
		[Parameter] public string? FontStyle { get; set; }
		[Parameter] public int FontSize { get; set; }
		[Parameter] public string? ForegroundColor { get; set; }
		[Parameter] public string? ForegroundBinding { get; set; }
		[Parameter] public bool TextWrap { get; set; }
		[Parameter] public TextAlignment TextAlignment { get; set; }

		protected object? Text { get; private set; }

		protected override void OnInitialized()
		{
			base.OnInitialized();
			Text = TextInit;
			Bind(TextBinding, value => Text = value);
			Bind(ForegroundBinding, value => foreground = value);
		}

		protected override string CssClass => "wl-text";

		protected override string ExtraStyle() => (TextWrap ? "white-space:normal;" : "")
			+ (FontWeight == null ? "" : $"font-weight:{FontWeight.ToLowerInvariant()};")
			+ (FontStyle == null ? "" : $"font-style:{FontStyle.ToLowerInvariant()};")
			+ (FontSize == 0 ? "" : $"font-size:{FontSize}px;")
			+ ((foreground as string ?? ForegroundColor) is { } color ? $"color:{color};" : "")
			+ (TextAlignment == TextAlignment.Left ? "" : $"text-align:{TextAlignment.ToString().ToLowerInvariant()};");

		protected override void RenderContent(RenderTreeBuilder builder) => builder.AddContent(0, Text?.ToString());
	}

	public class TextBox : FrameworkElement
	{
		Binding<object?>? binding;
		string? text;
		int version;

		[Parameter] public string? TextBinding { get; set; }

		protected override void OnInitialized()
		{
			base.OnInitialized();
			binding = Bind(TextBinding, value => text = value?.ToString());
		}

		/// <summary>
		/// The source may refuse the text: the field then shows what the source kept.
		/// </summary>
		void Changed(ChangeEventArgs e)
		{
			var typed = e.Value?.ToString();
			WriteBack(binding, typed);
			// An unbound box keeps nothing: with no binding, WriteBack does nothing, text stays
			// null, the new key rebuilds the input and the typed text is lost, unlike WPF, where a
			// TextBox keeps what was typed.
			if (text != typed)
				version++;
		}

		protected override void RenderContent(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "input");
			builder.SetKey(version);
			builder.AddAttribute(1, "class", "wl-input");
			builder.AddAttribute(2, "value", text);
			builder.AddAttribute(3, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, Changed));
			builder.CloseElement();
		}
	}

	/// <summary>
	/// Runs the page command of CommandKey. With FileDialogMode.Open it is a file picker whose
	/// command gets the file's name and text; with FileDialogMode.Copy the text that the command
	/// leaves in Parameter goes to the clipboard.
	/// </summary>
	public class Button : FrameworkElement
	{
		object? enabled, image;

		[Inject] IJSRuntime JS { get; set; } = default!;

		[Parameter] public string? CommandKey { get; set; }
		[Parameter] public string? Content { get; set; }
		[Parameter] public string? ImageKey { get; set; }
		[Parameter] public string? DisabledImageKey { get; set; }
		[Parameter] public string? ImageBinding { get; set; }
		[Parameter] public string? IsEnabledBinding { get; set; }
		[Parameter] public FileDialogMode FileDialogMode { get; set; }
		[Parameter] public string? FileDialogFilter { get; set; }

		bool IsEnabled => enabled is not false;

		protected override void OnInitialized()
		{
			base.OnInitialized();
			Bind(IsEnabledBinding, value => enabled = value);
			Bind(ImageBinding, value => image = value);
		}

		async Task Click()
		{
			var args = CommandBindingTree.Execute(this, CommandKey);
			if (FileDialogMode == FileDialogMode.Copy && args?.Parameter is string text)
				await JS.InvokeVoidAsync("navigator.clipboard.writeText", text);
		}

		async Task Open(InputFileChangeEventArgs e)
		{
			using var reader = new StreamReader(e.File.OpenReadStream());
			CommandBindingTree.Execute(this, CommandKey, (e.File.Name, await reader.ReadToEndAsync()));
		}

		protected override void RenderContent(RenderTreeBuilder builder)
		{
			if (FileDialogMode == FileDialogMode.Open)
			{
				builder.OpenElement(0, "label");
				builder.AddAttribute(1, "class", "wl-button");
				builder.OpenComponent<InputFile>(2);
				builder.AddComponentParameter(3, "accept", FileDialogFilter?.Split('|').Last().Replace("*", ""));
				builder.AddComponentParameter(4, "OnChange", EventCallback.Factory.Create<InputFileChangeEventArgs>(this, Open));
				builder.CloseComponent();
				builder.AddContent(5, Content);
				builder.CloseElement();
				return;
			}
			builder.OpenElement(6, "button");
			builder.AddAttribute(7, "class", "wl-button");
			builder.AddAttribute(8, "disabled", !IsEnabled);
			builder.AddAttribute(9, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Click));
			if (ImageUri(IsEnabled || DisabledImageKey == null ? image ?? ImageKey : DisabledImageKey) is { } uri)
			{
				builder.OpenElement(10, "img");
				builder.AddAttribute(11, "src", uri);
				builder.CloseElement();
			}
			builder.AddContent(12, Content);
			builder.CloseElement();
		}
	}

	public class Image : FrameworkElement
	{
		object? source;

		[Parameter] public string? SourceInit { get; set; }
		[Parameter] public string? SourceBinding { get; set; }

		protected override void OnInitialized()
		{
			base.OnInitialized();
			source = SourceInit;
			Bind(SourceBinding, value => source = value);
		}

		protected override void RenderContent(RenderTreeBuilder builder)
		{
			if (ImageUri(source) is not { } uri)
				return;
			builder.OpenElement(0, "img");
			builder.AddAttribute(1, "class", "wl-img");
			builder.AddAttribute(2, "src", uri);
			builder.CloseElement();
		}
	}

	/// <summary>
	/// Shows the template of ContentTemplateKey for its own data context.
	/// </summary>
	public class ContentPresenter : FrameworkElement
	{
		[Parameter] public string? ContentTemplateKey { get; set; }

		protected override string CssClass => "wl-box";

		protected override void RenderContent(RenderTreeBuilder builder) => RenderTemplate(builder, 0, ContentTemplateKey, null, DataContext, -1);
	}

	/// <summary>
	/// Shows the template of ContentTemplateKey for the value of ContentBinding.
	/// </summary>
	public class ContentControl : FrameworkElement
	{
		object? content;

		[Parameter] public string? ContentBinding { get; set; }
		[Parameter] public string? ContentTemplateKey { get; set; }

		protected override string CssClass => "wl-box";

		protected override void OnInitialized()
		{
			base.OnInitialized();
			Bind(ContentBinding, value => content = value);
		}

		protected override void RenderContent(RenderTreeBuilder builder) => RenderTemplate(builder, 0, ContentTemplateKey, null, content, -1);
	}

	public class RadioButton : ToggleElement
	{
		protected override string Mark => IsChecked == true ? "●" : "";

		protected override string MarkClass => "wl-mark wl-radio";

		/// <summary>
		/// A click only writes true to this button's source; no other radio button of the group is
		/// cleared here, as WPF does, unless the source itself clears them.
		/// </summary>
		protected override bool? Next => true;
	}

	public class ContextMenu
	{
		public List<MenuItem> Items { get; } = new();
	}

	/// <summary>
	/// A menu entry that runs Click, or Command with CommandParameter.
	/// </summary>
	public class MenuItem
	{
		public object? Header { get; set; }
		public Action? Click { get; set; }
		public ICommand? Command { get; set; }
		public object? CommandParameter { get; set; }

		internal void Run()
		{
			Click?.Invoke();
			if (Command?.CanExecute(CommandParameter) == true)
				Command.Execute(CommandParameter);
		}
	}
}

namespace System.Windows.Documents
{
	/// <summary>
	/// A link that runs its command with its address.
	/// </summary>
	public class Hyperlink : FrameworkElement
	{
		object? navigateUri;

		[Parameter] public string? TextInit { get; set; }
		[Parameter] public string? CommandKey { get; set; }
		[Parameter] public string? NavigateUriBinding { get; set; }

		protected override void OnInitialized()
		{
			base.OnInitialized();
			Bind(NavigateUriBinding, value => navigateUri = value);
		}

		protected override void RenderContent(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "a");
			builder.AddAttribute(1, "href", navigateUri?.ToString() ?? "");
			builder.AddAttribute(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => CommandBindingTree.Execute(this, CommandKey, navigateUri)));
			builder.AddEventPreventDefaultAttribute(3, "onclick", true);
			builder.AddContent(4, TextInit);
			builder.CloseElement();
		}
	}
}

namespace WpfLayout.Blazor
{
	/// <summary>
	/// A box that writes IsChecked back when clicked.
	/// </summary>
	public abstract class ToggleElement : FrameworkElement
	{
		Binding<object?>? binding;

		[Parameter] public string? IsCheckedBinding { get; set; }
		[Parameter] public string? Text { get; set; }

		protected bool? IsChecked { get; private set; } = false;

		protected abstract string Mark { get; }

		protected virtual string MarkClass => "wl-mark";

		protected abstract bool? Next { get; }

		protected override void OnInitialized()
		{
			base.OnInitialized();
			binding = Bind(IsCheckedBinding, value => IsChecked = value as bool?);
		}

		protected override void RenderContent(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "label");
			builder.AddAttribute(1, "class", "wl-check");
			builder.AddAttribute(2, "data-checked", IsChecked?.ToString() ?? "null");
			// Without an IsCheckedBinding a click changes nothing, since WriteBack gets no
			// binding, unlike WPF, where a check box toggles its own IsChecked.
			builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => WriteBack(binding, Next)));
			builder.OpenElement(4, "span");
			builder.AddAttribute(5, "class", MarkClass);
			builder.AddContent(6, Mark);
			builder.CloseElement();
			builder.AddContent(7, Text);
			builder.CloseElement();
		}
	}

	public class TwoStateCheckBox : ToggleElement
	{
		protected override string Mark => IsChecked == true ? "✔" : "";

		protected override bool? Next => IsChecked != true;
	}

	/// <summary>
	/// Cycles unchecked, checked, indeterminate.
	/// </summary>
	public class ThreeStateCheckBox : ToggleElement
	{
		protected override string Mark => IsChecked switch { true => "✔", null => "■", _ => "" };

		protected override bool? Next => IsChecked switch { false => true, true => null, null => false };
	}
}

namespace CustomControls
{
	public class HtmlTextBlock : TextBlock
	{
		protected override void RenderContent(RenderTreeBuilder builder) => builder.AddMarkupContent(0, Text?.ToString());
	}

	/// <summary>
	/// Shows nothing.
	/// </summary>
	public class InitControl : ComponentBase
	{
		[Parameter] public int Id { get; set; }
	}
}
