/*
 * Provides the base for the gear filter page: property-change notification, a title bound through
 * BindingTree, local storage reached through the main window, resource and command binding lists,
 * and Loaded, Closing and Closed events tied to the layout's lifetime. Subclasses supply Items and
 * the command and close handlers. The constructor subscribes OnClose to Closed so the subclass
 * sees every close. Both Close and OnBeforeUnload raise Closing and then, unless a handler
 * cancelled it, Closed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

using WpfLayout.Blazor;

namespace PgBuilder
{
	public abstract class GearFilterWindowUI : ComponentBase, INotifyPropertyChanged, ICommandBindingContainer, ILayoutParent, ILayoutComponentSingle, IResourceContainer, IEventContainer
	{
		public abstract ObservableCollection<SortCriteria> Items { get; }
		public event PropertyChangedEventHandler? PropertyChanged;
		internal void NotifyPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		/// <summary>
		/// With CallerMemberName the compiler passes the caller's member name, so a property setter
		/// can call this with no argument.
		/// </summary>
		internal void NotifyThisPropertyChanged([CallerMemberName] string? propertyName = "")
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
		public void AddCommandBinding(CommandBinding commandBinding)
		{
			CommandBindingTree.InitAndAddHandler(commandBinding, this);
		}
		public List<CommandBinding> CommandBindingList { get; } = new();
		[Inject] private NavigationManager Navigation { get; set; } = default!;
		public string TitleBinding { get; } = string.Empty;
		private string TitleField = "Gear Filter";
		public Binding<string> TitleBindingResolved { get; set; } = Binding<string>.None;
		public abstract void OnClose(object sender, EventArgs args);
		public Dictionary<object, IResource> ResourceList { get; } = new();
		public GearFilterWindowUI()
		{
			// Ties the subclass's OnClose to every raised Closed event, whether it comes from
			// Close or from unload.
			Closed += OnClose;
		}
		protected override void OnInitialized()
		{
			BindingTree.AddPage(this);
			base.OnInitialized();
		}
		public static async Task<T> GetItemAsync<T>(string name) where T : class, new()
		{
			// Storage is reached only through a MainWindowUI main window of the running App;
			// without one, this throws InvalidOperationException.
			if (App.Current is App app && app.MainWindow is MainWindowUI mainWindow)
			{
				return await mainWindow.GetLocalStorage().GetItemAsync<T>(name);
			}
			throw new InvalidOperationException();
		}
		public static async Task SetItemAsync<T>(string name, T value)
		{
			if (App.Current is App app && app.MainWindow is MainWindowUI mainWindow)
			{
				await mainWindow.GetLocalStorage().SetItemAsync<T>(name, value);
				return;
			}
			throw new InvalidOperationException();
		}
		protected override async Task OnParametersSetAsync()
		{
			// Resolved again on every parameter set; WriteTitle and ReadTitle give the binding
			// write and read access to TitleField.
			TitleBindingResolved = await BindingTree.ParsedBinding(null, this, TitleBinding, WriteTitle, ReadTitle, 1, "GearFilterPage.Title");
			BindingTree.UpdatePropertyFromSource(TitleBindingResolved);
			await base.OnParametersSetAsync();
		}
		public void SetAttachedLayout(ILayout layout)
		{
			AttachedLayout = layout as GearFilterLayout;
		}
		public async Task NotifyLayoutLoaded(ILayout layout)
		{
			IsLoaded = true;
			Console.WriteLine("GearFilterWindow loaded");
			// The message box and the unload listener are set up only when the layout has a root
			// panel; Loaded is raised in either case.
			if (layout.RootPanel is { } panel)
			{
				panel.InitMessageBoxWithHandle();
				await panel.InstallBeforeUnloadListener(() => OnBeforeUnload());
			}
			Loaded?.Invoke(this, new RoutedEventArgs(this));
		}
		public async Task OnBeforeUnload()
		{
			// Closed follows only if no Closing handler cancelled.
			if (!NotifyLayoutClosing())
				NotifyLayoutClosed();
			await Task.CompletedTask;
		}
		public bool NotifyLayoutClosing()
		{
			// Returns true if any Closing handler set Cancel.
			CancelEventArgs e = new();
			Closing?.Invoke(this, e);
			return e.Cancel;
		}
		public void NotifyLayoutClosed()
		{
			Closed?.Invoke(this, new EventArgs());
		}
		public ILayout? AttachedLayout { get; private set; } = null;
		public bool IsLoaded { get; private set; }
		public delegate void LoadedEventHandler(object sender, RoutedEventArgs e);
		public delegate void ClosingEventHandler(object sender, CancelEventArgs e);
		public delegate void ClosedEventHandler(object sender, EventArgs e);
		public event LoadedEventHandler? Loaded;
		public event ClosingEventHandler? Closing;
		public event ClosedEventHandler? Closed;
		public string Title => TitleField;
		public string ReadTitle()
		{
			return TitleField;
		}
		/// <summary>
		/// Stores the value and schedules a re-render through InvokeAsync; being async void, it
		/// returns to the binding before the render finishes.
		/// </summary>
		public async void WriteTitle(string value)
		{
			TitleField = value;
			await InvokeAsync(StateHasChanged);
		}
		public bool? DialogResult{ get; protected set; }
		/// <summary>
		/// Raises Closing and, unless a handler cancelled, Closed; an applied dialog hands its
		/// order to the gear slots and saves it. Then returns to the main page.
		/// </summary>
		protected void Close()
		{
			// A cancelled Closing leaves the page open and ignores DialogResult. Closed must be
			// raised before the handoff below, because its OnClose handler is what fills
			// SelectedSortOrder.
			if (NotifyLayoutClosing())
				return;
			NotifyLayoutClosed();
			if (DialogResult == true && this is GearFilterWindow window)
			{
				GearSlot.SelectedSortOrder = window.SelectedSortOrder;
				// The save is started without being awaited, so navigation does not wait for
				// storage.
				_ = SetItemAsync(GearSlot.SortOrderKey, GearSlot.SelectedSortOrder);
			}
			Navigation.NavigateTo("/");
		}
		/// <summary>
		/// Dictionary.Add throws ArgumentException for a key already present, so each resource key
		/// must be unique within the page.
		/// </summary>
		public void AddResource(object key, IResource resource)
		{
			ResourceList.Add(key, resource);
		}
		public IResource? FindResource(string resourceName)
		{
			return ResourceTree.FindResource(this, resourceName);
		}
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
		}
		public abstract void OnInvertSortOrder(object sender, ExecutedRoutedEventArgs args);
		public abstract void OnApply(object sender, ExecutedRoutedEventArgs args);
		public abstract void OnCancel(object sender, ExecutedRoutedEventArgs args);
	}
}
