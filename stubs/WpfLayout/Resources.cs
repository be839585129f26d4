// Stand-in for the WPF-style layout library's resources: the page's converters, template
// selectors, collections, images and tooltips, found by key, and templates found by name.
using System.Collections.Concurrent;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WpfLayout.Blazor;

namespace WpfLayout.Blazor
{
	public static class ResourceTree
	{
		static readonly ConcurrentDictionary<(Type, string), Type?> templates = new();

		/// <summary>
		/// Looks the key up in the page: the context itself, or the page of the element's layout.
		/// </summary>
		public static IResource? FindResource(object? context, string key)
		{
			var container = context as IResourceContainer ?? (context as FrameworkElement)?.Layout?.Parent as IResourceContainer;
			return container != null && container.ResourceList.TryGetValue(key, out var resource) ? resource : null;
		}

		/// <summary>
		/// Template key "XTemplate" is the component XTemplateLayout beside the anchor's type.
		/// </summary>
		internal static Type? FindTemplate(Type anchor, string key)
			=> templates.GetOrAdd((anchor, key), k => k.Item1.Assembly.GetType($"{k.Item1.Namespace}.{k.Item2}Layout"));
	}

	public class Resources : ComponentBase
	{
		[Parameter] public RenderFragment? ChildContent { get; set; }

		protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
	}

	public abstract class ResourceBase : ComponentBase, IResource
	{
		[CascadingParameter] public IResourceContainer? Container { get; set; }
		[Parameter] public string Key { get; set; } = "";

		protected override void OnInitialized() => Container?.AddResource(Key, this);

		/// <summary>
		/// Namespace.TypeName, in Assembly when given, else in the app of the page.
		/// </summary>
		protected object? Create(string ns, string typeName, string? assembly)
		{
			var fullName = ns + "." + typeName;
			var type = assembly != null ? Type.GetType(fullName + ", " + assembly) : Container?.GetType().Assembly.GetType(fullName);
			return type == null ? null : Activator.CreateInstance(type);
		}
	}

	public class Converter : ResourceBase
	{
		IValueConverter? instance;

		[Parameter] public string TypeName { get; set; } = "";
		[Parameter] public string Namespace { get; set; } = "";
		[Parameter] public string? Assembly { get; set; }

		public IValueConverter? Instance => instance ??= Create(Namespace, TypeName, Assembly) as IValueConverter;
	}

	public class TemplateSelector : ResourceBase
	{
		DataTemplateSelector? instance;

		[Parameter] public string TypeName { get; set; } = "";
		[Parameter] public string Namespace { get; set; } = "";

		public DataTemplateSelector? Instance => instance ??= Create(Namespace, TypeName, null) as DataTemplateSelector;
	}

	public abstract class CollectionItem : ComponentBase
	{
		[CascadingParameter] public CompositeCollection? Collection { get; set; }

		protected abstract object? Value { get; }

		protected override void OnInitialized() => Collection?.Items.Add(Value);
	}

	public class CollectionItemVisibility : CollectionItem
	{
		[Parameter] public Visibility Content { get; set; }

		protected override object? Value => Content;
	}

	public class CollectionItemDouble : CollectionItem
	{
		[Parameter] public double Content { get; set; }

		protected override object? Value => Content;
	}

	public class CollectionItemBrush : CollectionItem
	{
		[Parameter] public string Color { get; set; } = "";

		protected override object? Value => Color;
	}
}

namespace System.Windows.Data
{
	public interface IValueConverter
	{
		object? Convert(object? value, Type targetType, object? parameter, CultureInfo culture);
		object? ConvertBack(object? value, Type targetType, object? parameter, CultureInfo culture);
	}

	/// <summary>
	/// A list resource; a converter gets its Items as parameter.
	/// </summary>
	public class CompositeCollection : ResourceBase
	{
		[Parameter] public RenderFragment? ChildContent { get; set; }

		public List<object?> Items { get; } = new();

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<CascadingValue<CompositeCollection>>(0);
			builder.AddComponentParameter(1, "Value", this);
			builder.AddComponentParameter(2, "IsFixed", true);
			builder.AddComponentParameter(3, "ChildContent", ChildContent);
			builder.CloseComponent();
		}
	}
}

namespace System.Windows.Media.Imaging
{
	/// <summary>
	/// An image under wwwroot.
	/// </summary>
	public class BitmapImage : ResourceBase
	{
		[Parameter] public string UriSource { get; set; } = "";
	}
}

namespace System.Windows.Controls
{
	/// <summary>
	/// Picks the key of the template that shows an item.
	/// </summary>
	public abstract class DataTemplateSelector
	{
		public abstract string? SelectTemplate(object? item, FrameworkElement container);
	}

	/// <summary>
	/// A tooltip resource: its template shows what ContentBinding reads from the tooltip, whose
	/// PlacementTarget is the element it is shown on.
	/// </summary>
	public class ToolTip : ResourceBase
	{
		[Parameter] public string? ContentBinding { get; set; }
		[Parameter] public string? ContentTemplateKey { get; set; }

		public FrameworkElement? PlacementTarget { get; private set; }

		internal object? ContentFor(FrameworkElement target)
		{
			PlacementTarget = target;
			return new Binding<object?>(null, this, ContentBinding, _ => { }).Evaluate();
		}
	}
}
