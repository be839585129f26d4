using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows.Input;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Configuration;
using Microsoft.JSInterop;
using PgObjects;

namespace PgBuilder;

/// <summary>
/// The main page's character settings, build text and build files, and the download link.
/// </summary>
public partial class MainWindow
{
	const string BuildHeader = "Build Planner build", CurrentBuildKey = "CurrentBuild", BuildFilesKey = "BuildFileList";

	bool? isFairy = false;
	string loreLevel = "0", statusText = "";
	int selectedBuildFileIndex = -1;
	bool applying;

	[Inject] IJSRuntime JS { get; set; } = default!;

	[Inject] IConfiguration Configuration { get; set; } = default!;

	public bool? IsFairyCharacterState
	{
		get => isFairy;
		set
		{
			Set(ref isFairy, value);
			BuildChanged();
		}
	}

	/// <summary>
	/// Digits only: other text is refused, and the field keeps the last good value.
	/// </summary>
	public string LoreLevelString
	{
		get => loreLevel;
		set
		{
			if (!value.All(char.IsAsciiDigit))
				return;
			Set(ref loreLevel, value);
			BuildChanged();
		}
	}

	public ObservableCollection<BuildFile> BuildFileList { get; } = new();

	/// <summary>
	/// Choosing a build file applies it again.
	/// </summary>
	public int SelectedBuildFileIndex
	{
		get => selectedBuildFileIndex;
		set
		{
			Set(ref selectedBuildFileIndex, value);
			if (BuildFileList.ElementAtOrDefault(value) is { } file)
				Load(file);
		}
	}

	public bool IsBuildReady => skillIndex1 >= 0 && skillIndex2 >= 0;

	public bool IsBuildStarted => skillIndex1 >= 0 || skillIndex2 >= 0 || SelectedEffectList.Count > 0
		|| GearSlotList.Any(slot => !slot.SelectedItem.IsNoItem || slot.SelectedPowerList.Count > 0);

	public string StatusText { get => statusText; private set => Set(ref statusText, value); }

	/// <summary>
	/// The browser app cannot update itself.
	/// </summary>
	public bool IsUpdateSupported => false;

	/// <summary>
	/// Where the Windows application is downloaded, from wwwroot/appsettings.json.
	/// </summary>
	public string? AppAddress => Configuration["AppAddress"];

	public bool IsAppAvailable => !string.IsNullOrEmpty(AppAddress);

	/// <summary>
	/// The build as text: a key=value line for the skills, each bar, each gear slot, the buffs and
	/// the character.
	/// </summary>
	public string BuildText => string.Join("\n", new[]
	{
		BuildHeader,
		$"Skill1={BarSkill(1)?.Skill.Key}",
		$"Skill2={BarSkill(2)?.Skill.Key}",
		$"Bar1={string.Join(",", AbilitySlot1List.Select(slot => slot.Ability?.Key))}",
		$"Bar2={string.Join(",", AbilitySlot2List.Select(slot => slot.Ability?.Key))}",
	}
	.Concat(GearSlotList.Select(slot => $"{slot.Name}={slot.Text}"))
	.Append($"Buffs={string.Join(",", SelectedEffectList.Select(buff => buff.Buff.Key))}")
	.Append($"Fairy={IsFairyCharacterState}")
	.Append($"LoreLevel={LoreLevelString}"));

	internal static int Number(string text) => int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number) ? number : throw new FormatException();

	/// <summary>
	/// Applies a build's text; a text that is no build changes nothing.
	/// </summary>
	bool ApplyBuild(string text)
	{
		try
		{
			Apply(ParseBuild(text));
			return true;
		}
		catch (Exception e) when (e is FormatException or ArgumentException)
		{
			return false;
		}
	}

	BuildPlan ParseBuild(string text)
	{
		var lines = text.Replace("\r", "").Split('\n', StringSplitOptions.RemoveEmptyEntries);
		if (lines.FirstOrDefault() != BuildHeader)
			throw new FormatException();
		var values = lines.Skip(1).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair.Length == 2 ? pair[1] : throw new FormatException());
		string Value(string key) => values.TryGetValue(key, out var value) ? value : throw new FormatException();
		int Skill(string key) => Value(key) == "" ? -1 : SkillList.FindIndex(skill => skill.Skill.Key == Value(key)) is >= 0 and var index ? index : throw new FormatException();
		PgAbility?[] Bar(string key, int skill)
		{
			var abilities = Value(key).Split(',');
			return abilities.Length != 6 ? throw new FormatException()
				: abilities.Select(ability => ability == "" ? null : SkillList.ElementAtOrDefault(skill)?.Abilities.Find(candidate => candidate.Key == ability) ?? throw new FormatException()).ToArray();
		}

		var (skill1, skill2) = (Skill("Skill1"), Skill("Skill2"));
		var skillKeys = new[] { SkillList.ElementAtOrDefault(skill1)?.Skill.Key, SkillList.ElementAtOrDefault(skill2)?.Skill.Key };
		var buffs = Value("Buffs").Split(',', StringSplitOptions.RemoveEmptyEntries)
			.Select(key => GameData.Current.Buffs.Find(buff => buff.Key == key) ?? throw new FormatException()).ToList();
		bool? fairy = Value("Fairy") switch { "True" => true, "False" => false, "" => null, _ => throw new FormatException() };
		if (buffs.Count > 10 || !Value("LoreLevel").All(char.IsAsciiDigit))
			throw new FormatException();
		return new BuildPlan(skill1, skill2, Bar("Bar1", skill1), Bar("Bar2", skill2),
			GearSlotList.Select(slot => slot.Parse(Value(slot.Name), skillKeys)).ToArray(), buffs, fairy, Value("LoreLevel"));
	}

	void Apply(BuildPlan plan)
	{
		applying = true;
		SelectedSkillIndex1 = plan.Skill1;
		SelectedSkillIndex2 = plan.Skill2;
		for (int i = 0; i < 6; i++)
			(AbilitySlot1List[i].Ability, AbilitySlot2List[i].Ability) = (plan.Bar1[i], plan.Bar2[i]);
		for (int i = 0; i < GearSlotList.Count; i++)
			GearSlotList[i].Apply(plan.Slots[i]);
		SelectedEffectList.Clear();
		plan.Buffs.ForEach(buff => SelectedEffectList.Add(new BuildEffect(this, buff)));
		IsFairyCharacterState = plan.Fairy;
		LoreLevelString = plan.LoreLevel;
		applying = false;
		AbilitiesChanged();
	}

	/// <summary>
	/// Restores the build files and the build that the page had before it closed.
	/// </summary>
	async Task RestoreBuild()
	{
		var storage = GetLocalStorage();
		foreach (var file in await storage.GetItemAsync<List<BuildFile>>(BuildFilesKey) ?? new())
			BuildFileList.Add(file);
		if (await storage.GetItemAsStringAsync(CurrentBuildKey) is { } text)
			ApplyBuild(text);
	}

	bool Load(BuildFile file)
	{
		bool applied = ApplyBuild(file.Text);
		StatusText = applied ? $"Loaded {file.Name}." : $"{file.Name} is not a build file: nothing changed.";
		return applied;
	}

	/// <summary>
	/// Applies the file chosen in the file picker and lists it, in place of a file of that name.
	/// </summary>
	void OnLoadBuildFile(object sender, ExecutedRoutedEventArgs e)
	{
		if (e.Parameter is not (string name, string text) || !Load(new BuildFile { Name = name, Text = text }))
			return;
		int index = BuildFileList.ToList().FindIndex(file => file.Name == name);
		if (index < 0)
			BuildFileList.Add(new BuildFile { Name = name, Text = text });
		else
			BuildFileList[index] = new BuildFile { Name = name, Text = text };
		selectedBuildFileIndex = index < 0 ? BuildFileList.Count - 1 : index;
		NotifyPropertyChanged(nameof(SelectedBuildFileIndex));
	}

	/// <summary>
	/// The copy button puts the text left in Parameter on the clipboard.
	/// </summary>
	void OnCopyBuildFile(object sender, ExecutedRoutedEventArgs e)
	{
		e.Parameter = BuildText;
		StatusText = "Build copied to the clipboard.";
	}

	void OnClearBuildFile(object sender, ExecutedRoutedEventArgs e)
	{
		Apply(new BuildPlan(-1, -1, new PgAbility?[6], new PgAbility?[6],
			GearSlotList.Select(_ => new SlotPlan(null, new(), new int[GameData.Current.Enhancements.Count])).ToArray(), new(), false, "0"));
		StatusText = "Build cleared.";
	}

	void OnExternalLink(object sender, ExecutedRoutedEventArgs e) => _ = JS.InvokeVoidAsync("open", AppAddress, "_blank");

	record BuildPlan(int Skill1, int Skill2, PgAbility?[] Bar1, PgAbility?[] Bar2, SlotPlan[] Slots, List<PgBuff> Buffs, bool? Fairy, string LoreLevel);
}
