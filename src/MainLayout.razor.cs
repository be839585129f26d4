/*
 * Renders the application's main window as a Blazor layout built from WPF-style layout components
 * such as DockPanel, Grid, ContentPresenter and TabControlElement. When it is initialized, the
 * instance registers itself with BindingTree as a root layout. A parent supplied through SetParent
 * receives the layout through SetAttachedLayout after the first render, and it is told through
 * NotifyLayoutLoaded whenever a child reports that it has loaded. BuildRenderTree wraps the whole
 * page in a CascadingValue that carries this instance. The private Render methods each emit one
 * nested region: header, status bar, gear slots, update links and the switchable views. Binding
 * strings, template keys and command keys are handed to the library components as plain attribute
 * values, and DataContext exposes the parent as the object those bindings start from.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Windows.Controls;
using WpfLayout.Blazor;

namespace PgBuilder
{
	/// <summary>
	/// Acts both as the Blazor layout for routed pages and as the ILayout node at the top of the
	/// element tree, so it holds the root panel and passes load events upward.
	/// </summary>
	public class MainLayout : LayoutComponentBase, ILayout, IFrameworkElementParent
	{
		/// <summary>
		/// Raw markup inserted at the start of the page by AddMarkupContent, so it is not escaped.
		/// It makes html and body fill the window's height and keeps body at least 1190 by 700
		/// pixels.
		/// </summary>
		private const string PageStyle = "<style>\r\n    html {\r\n        height: 100%;\r\n    }\r\n\r\n    body {\r\n        min-width: 1190px;\r\n        min-height: 700px;\r\n        height: 100%;\r\n    }\r\n</style>\r\n\r\n";

		/// <summary>
		/// Registration runs before the base call, so the binding tree knows this layout before any
		/// render happens.
		/// </summary>
		protected override void OnInitialized()
		{
			BindingTree.AddRootLayout(this);
			base.OnInitialized();
		}

		/// <summary>
		/// Until this is called, Parent is null and the null-conditional calls in OnAfterRender and
		/// NotifyChildLoaded do nothing.
		/// </summary>
		public void SetParent(ILayoutParent parent)
		{
			Parent = parent;
		}

		/// <summary>
		/// The parent gets SetAttachedLayout only on the first render. A parent set after that
		/// render is never attached through this path.
		/// </summary>
		protected override void OnAfterRender(bool firstRender)
		{
			base.OnAfterRender(firstRender);
			if (firstRender)
			{
				Parent?.SetAttachedLayout(this);
			}
		}

		#region ILayout

		public ILayoutParent Parent { get; private set; } = null;

		/// <summary>
		/// Bindings rooted at this layout resolve against the parent object itself, not against the
		/// layout.
		/// </summary>
		public object DataContext => Parent;

		/// <summary>
		/// Set only by AddChild and null until then.
		/// </summary>
		public Panel RootPanel { get; private set; } = null;

		/// <summary>
		/// Never finds anything: child is always null and the result is always false, whatever name
		/// is passed.
		/// </summary>
		public bool FindChildByName(string name, out System.Windows.FrameworkElement child)
		{
			child = null;
			return false;
		}

		/// <summary>
		/// Each call replaces the previous root. A child that is not a Panel sets RootPanel back to
		/// null because of the as cast.
		/// </summary>
		public void AddChild(System.Windows.FrameworkElement child)
		{
			RootPanel = child as Panel;
		}

		public void NotifyChildVisibilityChanged(System.Windows.FrameworkElement child, bool force)
		{
		}

		/// <summary>
		/// Forwards to the parent no matter which child loaded, so every call produces one
		/// NotifyLayoutLoaded.
		/// </summary>
		public void NotifyChildLoaded(System.Windows.FrameworkElement child)
		{
			Parent?.NotifyLayoutLoaded(this);
		}

		#endregion

		#region Layout

		/// <summary>
		/// The CascadingValue&lt;MainLayout&gt; with Value set to this lets any descendant declare
		/// a cascading parameter of type MainLayout and reach this layout. RenderPage is passed as
		/// the cascading value's child content.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<CascadingValue<MainLayout>>(0);
			builder.AddAttribute(1, "Value", this);
			builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderPage);
			builder.CloseComponent();
		}

		/// <summary>
		/// Emits the style block, then a full-height div with a 10px top margin that holds Body,
		/// the routed page, followed by the root DockPanel. The numbers passed to each builder call
		/// are Blazor sequence numbers used for diffing. They must stay fixed literals, and they
		/// increase within each method.
		/// </summary>
		private void RenderPage(RenderTreeBuilder builder)
		{
			builder.AddMarkupContent(3, PageStyle);
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "style", "height: 100%; margin-top: 10px;");
			builder.AddContent(6, Body);
			builder.AddMarkupContent(7, "\r\n\r\n");
			builder.OpenComponent<DockPanel>(8);
			builder.AddAttribute(9, "BackgroundColor", "#FFFFFFFF");
			// Element Ids in this file run from 300 to 321, and each is used once.
			builder.AddAttribute(10, "Id", 300);
			// The root panel has one Top-docked entry, and RenderTopDock supplies all of its
			// content.
			builder.AddAttribute(11, "ChildContent", (RenderFragment)(mainDock =>
			{
				mainDock.OpenComponent<DockPanelContent>(12);
				mainDock.AddAttribute(13, "Dock", "Top");
				mainDock.AddAttribute(14, "ChildContent", (RenderFragment)RenderTopDock);
				mainDock.CloseComponent();
			}));
			builder.CloseComponent();
			builder.CloseElement();
		}

		/// <summary>
		/// Places the header container first, then a Bottom-docked entry that holds the status bar
		/// and the main content.
		/// </summary>
		private void RenderTopDock(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DockPanelContainer>(15);
			builder.AddAttribute(16, "Padding", new System.Windows.Thickness(10, 5, 10, 0));
			builder.AddAttribute(17, "ChildContent", (RenderFragment)RenderHeader);
			builder.CloseComponent();
			// Sequence numbers jump from 17 to 48 because 18 to 47 are used by RenderHeader. New
			// frames should take unused numbers that keep each method's order increasing.
			builder.AddMarkupContent(48, "\r\n        ");
			builder.OpenComponent<DockPanelContent>(49);
			builder.AddAttribute(50, "Dock", "Bottom");
			builder.AddAttribute(51, "ChildContent", (RenderFragment)RenderBottomDock);
			builder.CloseComponent();
		}

		/// <summary>
		/// Builds DockPanel 301. On the left it places the window settings template; the remaining
		/// space gets Grid 303, which holds the top effects template and whose visibility follows
		/// IsSmallView.
		/// </summary>
		private void RenderHeader(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DockPanel>(18);
			builder.AddAttribute(19, "Id", 301);
			builder.AddAttribute(20, "Margin", new System.Windows.Thickness(10, 5, 10, 0));
			builder.AddAttribute(21, "ChildContent", (RenderFragment)(header =>
			{
				header.OpenComponent<DockPanelContent>(22);
				header.AddAttribute(23, "Dock", "Left");
				header.AddAttribute(24, "ChildContent", (RenderFragment)(left =>
				{
					left.OpenComponent<DockPanelContainer>(25);
					left.AddAttribute(26, "ChildContent", (RenderFragment)(settings =>
					{
						settings.OpenComponent<ContentPresenter>(27);
						settings.AddAttribute(28, "ContentTemplateKey", "WindowSettingsTemplate");
						settings.AddAttribute(29, "Id", 302);
						settings.CloseComponent();
					}));
					left.CloseComponent();
					left.AddMarkupContent(30, "\r\n                    ");
					left.OpenComponent<DockPanelContent>(31);
					left.AddAttribute(32, "Dock", "None");
					left.AddAttribute(33, "ChildContent", (RenderFragment)(rest =>
					{
						rest.OpenComponent<DockPanelContainer>(34);
						// Each Dock None region in this file wraps its content in a container
						// flagged IsLast, after the docked siblings.
						rest.AddAttribute(35, "IsLast", true);
						rest.AddAttribute(36, "Padding", new System.Windows.Thickness(10, 0, 0, 0));
						rest.AddAttribute(37, "ChildContent", (RenderFragment)(effects =>
						{
							effects.OpenComponent<Grid>(38);
							effects.AddAttribute(39, "Id", 303);
							// Visibility bindings here pass the bool through convBooleanToObject
							// with either VisibleCollapsed or CollapsedVisible as the parameter.
							// Elements bound to one flag with opposite keys react oppositely to
							// it.
							effects.AddAttribute(40, "VisibilityBinding", "{Binding Path=IsSmallView, Converter=convBooleanToObject, ConverterParameter={StaticResource VisibleCollapsed}}");
							effects.AddAttribute(41, "Margin", new System.Windows.Thickness(10, 0, 0, 0));
							effects.AddAttribute(42, "Content", (RenderFragment)(cells =>
							{
								cells.OpenComponent<GridContent>(43);
								cells.AddAttribute(44, "ChildContent", (RenderFragment)(cell =>
								{
									cell.OpenComponent<ContentPresenter>(45);
									cell.AddAttribute(46, "ContentTemplateKey", "WindowEffectsTopTemplate");
									cell.AddAttribute(47, "Id", 304);
									cell.CloseComponent();
								}));
								cells.CloseComponent();
							}));
							effects.CloseComponent();
						}));
						rest.CloseComponent();
					}));
					left.CloseComponent();
				}));
				header.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// The first container holds the status bar: Border 305 with only a 1px top edge, wrapping
		/// a TextBlock bound to StatusText. The Dock None entry after it fills the remaining space
		/// with DockPanel 307, whose content comes from RenderContentDock.
		/// </summary>
		private void RenderBottomDock(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DockPanelContainer>(52);
			builder.AddAttribute(53, "Padding", new System.Windows.Thickness(0, 0, 0, 10));
			builder.AddAttribute(54, "ChildContent", (RenderFragment)(status =>
			{
				status.OpenComponent<Border>(55);
				status.AddAttribute(56, "BorderBrushColor", "#A9A9A9FF");
				status.AddAttribute(57, "BorderThickness", new System.Windows.Thickness(0, 1, 0, 0));
				status.AddAttribute(58, "Padding", new System.Windows.Thickness(10, 5, 10, 0));
				status.AddAttribute(59, "Id", 305);
				status.AddAttribute(60, "Margin", new System.Windows.Thickness(0, 0, 0, 10));
				status.AddAttribute(61, "ChildContent", (RenderFragment)(text =>
				{
					text.OpenComponent<TextBlock>(62);
					text.AddAttribute(63, "TextBinding", "{Binding Path=StatusText}");
					text.AddAttribute(64, "Id", 306);
					text.AddAttribute(65, "Margin", new System.Windows.Thickness(10, 5, 10, 0));
					text.CloseComponent();
				}));
				status.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(66, "\r\n            ");
			builder.OpenComponent<DockPanelContent>(67);
			builder.AddAttribute(68, "Dock", "None");
			builder.AddAttribute(69, "ChildContent", (RenderFragment)(rest =>
			{
				rest.OpenComponent<DockPanelContainer>(70);
				rest.AddAttribute(71, "IsLast", true);
				rest.AddAttribute(72, "ChildContent", (RenderFragment)(content =>
				{
					content.OpenComponent<DockPanel>(73);
					content.AddAttribute(74, "Id", 307);
					content.AddAttribute(75, "ChildContent", (RenderFragment)RenderContentDock);
					content.CloseComponent();
				}));
				rest.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Docks the gear-slot Grid 308 at the bottom, aligned left and stretched vertically. Grid
		/// 316 with the switchable views takes the remaining space above it.
		/// </summary>
		private void RenderContentDock(RenderTreeBuilder builder)
		{
			builder.OpenComponent<DockPanelContent>(76);
			builder.AddAttribute(77, "Dock", "Bottom");
			builder.AddAttribute(78, "ChildContent", (RenderFragment)(bottom =>
			{
				bottom.OpenComponent<DockPanelContainer>(79);
				bottom.AddAttribute(80, "Padding", new System.Windows.Thickness(10));
				bottom.AddAttribute(81, "ChildContent", (RenderFragment)(slots =>
				{
					// Grid 308 uses a 10px margin on every side, matching the padding of its
					// container.
					slots.OpenComponent<Grid>(82);
					slots.AddAttribute(83, "Id", 308);
					slots.AddAttribute(84, "Alignment", new Alignment(WpfLayout.Blazor.HorizontalAlignment.Left, WpfLayout.Blazor.VerticalAlignment.Stretch));
					slots.AddAttribute(85, "Margin", new System.Windows.Thickness(10));
					slots.AddAttribute(86, "Content", (RenderFragment)RenderGearSlots);
					slots.CloseComponent();
				}));
				bottom.CloseComponent();
				bottom.AddMarkupContent(144, "\r\n                            ");
				bottom.OpenComponent<DockPanelContent>(145);
				bottom.AddAttribute(146, "Dock", "None");
				bottom.AddAttribute(147, "ChildContent", (RenderFragment)(rest =>
				{
					rest.OpenComponent<DockPanelContainer>(148);
					rest.AddAttribute(149, "IsLast", true);
					rest.AddAttribute(150, "Padding", new System.Windows.Thickness(10, 10, 10, 0));
					rest.AddAttribute(151, "ChildContent", (RenderFragment)(views =>
					{
						views.OpenComponent<Grid>(152);
						views.AddAttribute(153, "Id", 316);
						views.AddAttribute(154, "Margin", new System.Windows.Thickness(10, 10, 10, 0));
						views.AddAttribute(155, "Content", (RenderFragment)RenderViews);
						views.CloseComponent();
					}));
					rest.CloseComponent();
				}));
				bottom.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Fills two grid cells. The first holds a tab control over GearSlot items: items come from
		/// GearSlotList, the selected index is bound two ways to SelectedGearSlot, and header and
		/// content are built from templates named by key. The second holds the right- and
		/// top-aligned Grid 310 with the update links.
		/// </summary>
		private void RenderGearSlots(RenderTreeBuilder builder)
		{
			builder.OpenComponent<GridContent>(87);
			builder.AddAttribute(88, "ChildContent", (RenderFragment)(tabs =>
			{
				tabs.OpenComponent<TabControlElement<GearSlot>>(89);
				tabs.AddAttribute(90, "ItemsSourceBinding", "{Binding Path=GearSlotList}");
				tabs.AddAttribute(91, "SelectedIndexBinding", "{Binding Path=SelectedGearSlot}");
				tabs.AddAttribute(92, "HeaderTemplateKey", "GearSlotTemplate");
				tabs.AddAttribute(93, "ContentTemplateKey", "GearSlotContainerTemplate");
				tabs.AddAttribute(94, "Id", 309);
				// double.NaN is WPF's value for an automatic size. It is given here as the first
				// argument, with 280 as the second.
				tabs.AddAttribute(95, "Dimension", new Dimension(double.NaN, 280));
				tabs.AddAttribute(96, "ChildContent", (RenderFragment)(tabContent =>
				{
					tabContent.OpenComponent<TabControlContent<GearSlot>>(97);
					tabContent.CloseComponent();
				}));
				tabs.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(98, "\r\n                                        ");
			builder.OpenComponent<GridContent>(99);
			builder.AddAttribute(100, "Padding", new System.Windows.Thickness(0, 2, 0, 0));
			builder.AddAttribute(101, "ChildContent", (RenderFragment)(links =>
			{
				links.OpenComponent<Grid>(102);
				links.AddAttribute(103, "Id", 310);
				links.AddAttribute(104, "Alignment", new Alignment(WpfLayout.Blazor.HorizontalAlignment.Right, WpfLayout.Blazor.VerticalAlignment.Top));
				links.AddAttribute(105, "Margin", new System.Windows.Thickness(0, 2, 0, 0));
				// The six-argument Dimension leaves its first five values as NaN and sets only the
				// last to 20.
				links.AddAttribute(106, "Dimension", new Dimension(double.NaN, double.NaN, double.NaN, double.NaN, double.NaN, 20));
				links.AddAttribute(107, "Content", (RenderFragment)RenderUpdateLinks);
				links.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Grid 311 and Grid 314 both bind IsUpdateSupported, with opposite converter keys. The
		/// first holds the update controls and the second holds the download link.
		/// </summary>
		private void RenderUpdateLinks(RenderTreeBuilder builder)
		{
			builder.OpenComponent<GridContent>(108);
			builder.AddAttribute(109, "ChildContent", (RenderFragment)(update =>
			{
				update.OpenComponent<Grid>(110);
				update.AddAttribute(111, "Id", 311);
				update.AddAttribute(112, "VisibilityBinding", "{Binding Path=IsUpdateSupported, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
				update.AddAttribute(113, "Content", (RenderFragment)(cells =>
				{
					cells.OpenComponent<GridContent>(114);
					cells.AddAttribute(115, "ChildContent", (RenderFragment)(link =>
					{
						// The Update available link and the Check for update box below it bind
						// IsUpdateAvailable with opposite keys, so they switch places as that flag
						// changes.
						link.OpenComponent<System.Windows.Documents.Hyperlink>(116);
						link.AddAttribute(117, "CommandKey", "UpdateCommand");
						link.AddAttribute(118, "TextInit", "Update available");
						link.AddAttribute(119, "Id", 312);
						link.AddAttribute(120, "VisibilityBinding", "{Binding Path=IsUpdateAvailable, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
						link.CloseComponent();
					}));
					cells.CloseComponent();
					cells.AddMarkupContent(121, "\r\n                                                                ");
					cells.OpenComponent<GridContent>(122);
					cells.AddAttribute(123, "ChildContent", (RenderFragment)(check =>
					{
						check.OpenComponent<TwoStateCheckBox>(124);
						// The check box writes back to CheckForUpdate through its IsChecked
						// binding.
						check.AddAttribute(125, "IsCheckedBinding", "{Binding Path=CheckForUpdate}");
						check.AddAttribute(126, "Text", "Check for update");
						check.AddAttribute(127, "Id", 313);
						check.AddAttribute(128, "VisibilityBinding", "{Binding Path=IsUpdateAvailable, Converter=convBooleanToObject, ConverterParameter={StaticResource VisibleCollapsed}}");
						check.CloseComponent();
					}));
					cells.CloseComponent();
				}));
				update.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(129, "\r\n                                                    ");
			builder.OpenComponent<GridContent>(130);
			builder.AddAttribute(131, "ChildContent", (RenderFragment)(download =>
			{
				download.OpenComponent<Grid>(132);
				download.AddAttribute(133, "Id", 314);
				download.AddAttribute(134, "VisibilityBinding", "{Binding Path=IsUpdateSupported, Converter=convBooleanToObject, ConverterParameter={StaticResource VisibleCollapsed}}");
				download.AddAttribute(135, "Content", (RenderFragment)(cells =>
				{
					cells.OpenComponent<GridContent>(136);
					cells.AddAttribute(137, "ChildContent", (RenderFragment)(link =>
					{
						// The link's target comes from AppAddress, and clicking it runs the
						// command registered under ExternalLinkCommand. The link itself is shown
						// according to IsAppAvailable.
						link.OpenComponent<System.Windows.Documents.Hyperlink>(138);
						link.AddAttribute(139, "CommandKey", "ExternalLinkCommand");
						link.AddAttribute(140, "TextInit", "Download Windows application");
						link.AddAttribute(141, "NavigateUriBinding", "{Binding Path=AppAddress}");
						link.AddAttribute(142, "Id", 315);
						link.AddAttribute(143, "VisibilityBinding", "{Binding Path=IsAppAvailable, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
						link.CloseComponent();
					}));
					cells.CloseComponent();
				}));
				download.CloseComponent();
			}));
			builder.CloseComponent();
		}

		/// <summary>
		/// Puts three views into Grid 316, for abilities, items and the simulator, with no row or
		/// column attributes. Each view binds its own flag with the CollapsedVisible key. All three
		/// stay in the render tree, and switching between them only changes visibility.
		/// </summary>
		private void RenderViews(RenderTreeBuilder builder)
		{
			builder.OpenComponent<GridContent>(156);
			builder.AddAttribute(157, "ChildContent", (RenderFragment)(abilities =>
			{
				abilities.OpenComponent<ContentPresenter>(158);
				abilities.AddAttribute(159, "ContentTemplateKey", "WindowAbilitiesTemplate");
				abilities.AddAttribute(160, "Id", 317);
				abilities.AddAttribute(161, "VisibilityBinding", "{Binding Path=IsAbilityView, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
				abilities.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(162, "\r\n                                            ");
			builder.OpenComponent<GridContent>(163);
			builder.AddAttribute(164, "ChildContent", (RenderFragment)(items =>
			{
				items.OpenComponent<ContentPresenter>(165);
				items.AddAttribute(166, "ContentTemplateKey", "WindowItemsTemplate");
				items.AddAttribute(167, "Id", 318);
				items.AddAttribute(168, "VisibilityBinding", "{Binding Path=IsItemView, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
				items.CloseComponent();
			}));
			builder.CloseComponent();
			builder.AddMarkupContent(169, "\r\n                                            ");
			builder.OpenComponent<GridContent>(170);
			builder.AddAttribute(171, "ChildContent", (RenderFragment)(simulator =>
			{
				// The simulator view is DockPanel 319. It docks the simulator effects template at
				// the bottom and lets the main simulator template fill the rest.
				simulator.OpenComponent<DockPanel>(172);
				simulator.AddAttribute(173, "Id", 319);
				simulator.AddAttribute(174, "VisibilityBinding", "{Binding Path=IsSimulatorView, Converter=convBooleanToObject, ConverterParameter={StaticResource CollapsedVisible}}");
				simulator.AddAttribute(175, "ChildContent", (RenderFragment)(dock =>
				{
					dock.OpenComponent<DockPanelContent>(176);
					dock.AddAttribute(177, "Dock", "Bottom");
					dock.AddAttribute(178, "ChildContent", (RenderFragment)(bottom =>
					{
						bottom.OpenComponent<DockPanelContainer>(179);
						bottom.AddAttribute(180, "ChildContent", (RenderFragment)(effects =>
						{
							effects.OpenComponent<ContentPresenter>(181);
							effects.AddAttribute(182, "ContentTemplateKey", "WindowEffectsSimulatorTemplate");
							effects.AddAttribute(183, "Id", 320);
							effects.CloseComponent();
						}));
						bottom.CloseComponent();
						bottom.AddMarkupContent(184, "\r\n                                                        ");
						bottom.OpenComponent<DockPanelContent>(185);
						bottom.AddAttribute(186, "Dock", "None");
						bottom.AddAttribute(187, "ChildContent", (RenderFragment)(rest =>
						{
							rest.OpenComponent<DockPanelContainer>(188);
							rest.AddAttribute(189, "IsLast", true);
							rest.AddAttribute(190, "ChildContent", (RenderFragment)(main =>
							{
								main.OpenComponent<ContentPresenter>(191);
								main.AddAttribute(192, "ContentTemplateKey", "WindowSimulatorTemplate");
								main.AddAttribute(193, "Id", 321);
								main.CloseComponent();
							}));
							rest.CloseComponent();
						}));
						bottom.CloseComponent();
					}));
					dock.CloseComponent();
				}));
				simulator.CloseComponent();
			}));
			builder.CloseComponent();
		}

		#endregion
	}
}
