using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using WpfLayout.Blazor;

namespace PgBuilder;

/// <summary>
/// Base for the main page, as GearFilterWindowUI is for the filter page: registers the page with
/// its layout, holds its resources and command bindings, and hands out local storage.
/// </summary>
public abstract class MainWindowUI : ComponentBase, INotifyPropertyChanged, ICommandBindingContainer, ILayoutParent, ILayoutComponentSingle, IResourceContainer
{
	[Inject] private ILocalStorageService LocalStorage { get; set; } = default!;

	[Inject] protected NavigationManager Navigation { get; set; } = default!;

	public event PropertyChangedEventHandler? PropertyChanged;

	public List<CommandBinding> CommandBindingList { get; } = new();

	public Dictionary<object, IResource> ResourceList { get; } = new();

	protected void NotifyPropertyChanged(params string[] propertyNames)
	{
		foreach (var propertyName in propertyNames)
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}

	/// <summary>
	/// Sets a property's field and tells the bindings of it.
	/// </summary>
	protected void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
	{
		field = value;
		NotifyPropertyChanged(propertyName);
	}

	protected override void OnInitialized()
	{
		BindingTree.AddPage(this);
		base.OnInitialized();
	}

	public ILocalStorageService GetLocalStorage() => LocalStorage;

	public void AddCommandBinding(CommandBinding commandBinding) => CommandBindingTree.InitAndAddHandler(commandBinding, this);

	public void AddResource(object key, IResource resource) => ResourceList.Add(key, resource);

	/// <summary>
	/// The main page needs nothing of its layout.
	/// </summary>
	public void SetAttachedLayout(ILayout layout)
	{
	}

	public Task NotifyLayoutLoaded(ILayout layout) => Task.CompletedTask;
}
