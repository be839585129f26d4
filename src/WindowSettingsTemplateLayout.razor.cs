/*
 * Places four settings panels side by side in a one-row grid with four auto-width columns. Each
 * column hosts a ContentPresenter that picks its template by a string key. The host members mirror
 * the skills layout: AddChild replaces Root, lookups by name always fail, and load notifications
 * are forwarded to Parent with this host.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Net.Http.Json;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using CommonLib;
using WpfLayout.Blazor;
using Layout = WpfLayout.Blazor;

namespace PgBuilder
{
	public class WindowSettingsTemplateLayout : LayoutComponentBase, IDataTemplateHost, IFrameworkElementParent
	{
		/// <summary>
		/// Null until AddChild is called, and replaced on each later call.
		/// </summary>
		public FrameworkElement Root { get; private set; }

		[Parameter]
		public IDataTemplateParent Parent { get; set; }

		[Parameter]
		public object DataContext { get; set; }

		[Parameter]
		public object HostReference { get; set; }

		[Parameter]
		public int HostIndex { get; set; } = -1;

		/// <summary>
		/// Always yields null and false, so no child can be found by name through this host.
		/// </summary>
		public bool FindChildByName(string name, out FrameworkElement child)
		{
			child = null;
			return false;
		}

		public void AddChild(FrameworkElement child) => Root = child;
		public void NotifyChildVisibilityChanged(FrameworkElement child, bool force) { }
		/// <summary>
		/// Forwards this host rather than the child, and does nothing when Parent is null.
		/// </summary>
		public void NotifyChildLoaded(FrameworkElement child) => Parent?.NotifyTemplateLoaded(this);

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Cascades this instance to descendants, as in the skills layout, before rendering
			// Body and the grid.
			builder.OpenComponent<CascadingValue<WindowSettingsTemplateLayout>>(0);
			builder.AddAttribute(1, "Value", this);
			builder.AddAttribute(2, "ChildContent", (RenderFragment)(content =>
			{
				content.AddContent(3, Body);
				content.OpenComponent<Grid>(4);
				content.AddAttribute(5, "Id", 270);
				// All four columns are "Auto", so each takes the width of its panel. No row
				// definitions are given, so there is a single row.
				content.AddAttribute(6, "ColumnDefinitions", (RenderFragment)(columns =>
				{
					columns.OpenComponent<Layout.ColumnDefinition>(7);
					columns.AddAttribute(8, "Width", "Auto");
					columns.CloseComponent();
					columns.OpenComponent<Layout.ColumnDefinition>(9);
					columns.AddAttribute(10, "Width", "Auto");
					columns.CloseComponent();
					columns.OpenComponent<Layout.ColumnDefinition>(11);
					columns.AddAttribute(12, "Width", "Auto");
					columns.CloseComponent();
					columns.OpenComponent<Layout.ColumnDefinition>(13);
					columns.AddAttribute(14, "Width", "Auto");
					columns.CloseComponent();
				}));
				// Each cell sets only Column. Columns 1 to 3 add a left padding of 10 and a
				// matching presenter margin; column 0 has neither, so the first panel sits flush
				// left.
				content.AddAttribute(15, "Content", (RenderFragment)(cells =>
				{
					cells.OpenComponent<GridContent>(16);
					cells.AddAttribute(17, "Column", 0);
					cells.AddAttribute(18, "ChildContent", (RenderFragment)(cell =>
					{
						cell.OpenComponent<ContentPresenter>(19);
						// The key is a plain string that names the template. A misspelt key fails
						// to match any template rather than being caught when the code is
						// compiled.
						cell.AddAttribute(20, "ContentTemplateKey", "WindowSettingSkillsTemplate");
						cell.AddAttribute(21, "Id", 271);
						cell.CloseComponent();
					}));
					cells.CloseComponent();

					cells.OpenComponent<GridContent>(22);
					cells.AddAttribute(23, "Column", 1);
					cells.AddAttribute(24, "Padding", new Thickness(10, 0, 0, 0));
					cells.AddAttribute(25, "ChildContent", (RenderFragment)(cell =>
					{
						cell.OpenComponent<ContentPresenter>(26);
						cell.AddAttribute(27, "ContentTemplateKey", "WindowSettingCharacterTemplate");
						cell.AddAttribute(28, "Id", 272);
						cell.AddAttribute(29, "Margin", new Thickness(10, 0, 0, 0));
						cell.CloseComponent();
					}));
					cells.CloseComponent();

					cells.OpenComponent<GridContent>(30);
					cells.AddAttribute(31, "Column", 2);
					cells.AddAttribute(32, "Padding", new Thickness(10, 0, 0, 0));
					cells.AddAttribute(33, "ChildContent", (RenderFragment)(cell =>
					{
						cell.OpenComponent<ContentPresenter>(34);
						cell.AddAttribute(35, "ContentTemplateKey", "WindowSettingViewTemplate");
						cell.AddAttribute(36, "Id", 273);
						cell.AddAttribute(37, "Margin", new Thickness(10, 0, 0, 0));
						cell.CloseComponent();
					}));
					cells.CloseComponent();

					cells.OpenComponent<GridContent>(38);
					cells.AddAttribute(39, "Column", 3);
					cells.AddAttribute(40, "Padding", new Thickness(10, 0, 0, 0));
					cells.AddAttribute(41, "ChildContent", (RenderFragment)(cell =>
					{
						cell.OpenComponent<ContentPresenter>(42);
						cell.AddAttribute(43, "ContentTemplateKey", "WindowSettingBuildFileTemplate");
						cell.AddAttribute(44, "Id", 274);
						cell.AddAttribute(45, "Margin", new Thickness(10, 0, 0, 0));
						cell.CloseComponent();
					}));
					cells.CloseComponent();
				}));
				content.CloseComponent();
			}));
			builder.CloseComponent();
		}
	}
}
