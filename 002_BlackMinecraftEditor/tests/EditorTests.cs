/*
 * Drives the editor's jobs through its view models and models: the catalogue and its search, world
 * and player settings written into their tags, the inventory kept in step with its list and then
 * saved, and options and servers saved and read back. Each test goes through the one
 * MainViewModel.Instance, so a test sets IsModified false before checking it and restores the
 * options and server list it changes.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Black.Minecraft.Editor.Models;
using Black.Minecraft.Editor.ViewModels;
using Black.Minecraft.Editor.ViewModels.DataModels;
using Black.NBT;
using Xunit;

namespace Black.Minecraft.Editor.Tests
{
	/// <summary>
	/// The editor's jobs through its view models and models, as MainViewModel joins them; nothing
	/// here touches a WPF type, which can't run on this platform.
	/// </summary>
	public class EditorTests
	{
		/// <summary>
		/// A single instance for all tests, so state one test leaves behind is seen by the next.
		/// </summary>
		private static MainViewModel Main { get { return MainViewModel.Instance; } }

		/// <summary>Opens a file whose root compound is empty, for the test to fill.</summary>
		private static NBTFile OpenEmptyFile()
		{
			string path = Path.GetTempFileName();
			// Written uncompressed, so it is opened with false.
			File.WriteAllBytes(path, new byte[] { 10, 0, 0, 0 });
			return NBTFile.OpenFile(path, false);
		}

		private static ItemDataModel Definition(string name)
		{
			// Throws if no catalogue entry has exactly that name.
			return Main.ItemsDefinitionSource.First(p => p.Name == name);
		}

		[Fact]
		public void Start_BuildsTheMainViewModelWithTheCatalogue()
		{
			Assert.Equal("Black - Minecraft Editor ", Main.Title);
			// The catalogue must hold an entry with id -1 and damage 0, which the inventory shows
			// for an empty slot.
			Assert.Contains(Main.ItemsDefinitionSource, p => p.Id == -1 && p.Damage == 0);
			Assert.Equal(Main.ItemsDefinitionSource, Main.ItemsDefinition);
			Assert.Equal(new[] { SoloGameType.Survival, SoloGameType.Creative }, Main.SoloGameTypes);
		}

		[Fact]
		public void Search_FiltersTheCatalogueByNameAndClearBringsItBack()
		{
			// Search ignores case: "SWORD" keeps exactly the entries whose lowercased name
			// contains "sword".
			Main.SearchChangedCommand.Execute("SWORD");
			Assert.NotEmpty(Main.ItemsDefinition);
			Assert.All(Main.ItemsDefinition, p => Assert.Contains("sword", p.Name.ToLower()));
			Assert.Equal(Main.ItemsDefinitionSource.Count(p => p.Name.ToLower().Contains("sword")), Main.ItemsDefinition.Count);

			Main.ClearSearchCommand.Execute(null);
			Assert.Equal(Main.ItemsDefinitionSource, Main.ItemsDefinition);
		}

		[Fact]
		public void WorldSettings_WriteTheirTagsAndMarkTheFileModified()
		{
			TagCompound data = new TagCompound("Data");
			data.Items.Add(new TagString("LevelName", "World"));
			data.Items.Add(new TagInt("GameType"));
			data.Items.Add(new TagByte("allowCommands"));
			data.Items.Add(new TagByte("hardcore"));
			data.Items.Add(new TagInt("SpawnX"));
			data.Items.Add(new TagInt("SpawnY"));
			data.Items.Add(new TagLong("RandomSeed", 42));
			GameInformationViewModel game = new GameInformationViewModel(data);
			// Cleared first, since an earlier test may have left the shared flag set.
			Main.IsModified = false;

			game.LevelName = "Renamed";
			game.GameType = SoloGameType.Creative;
			game.AllowCommands = ByteBinaryChoiceType.Yes;
			game.IsHardcore = ByteBinaryChoiceType.Yes;
			game.SpawnX = -12;
			game.SpawnY = 70;

			Assert.Equal("Renamed", ((TagString)data["LevelName"]).Value);
			Assert.Equal(1, ((TagInt)data["GameType"]).Value);
			Assert.Equal(1, ((TagByte)data["allowCommands"]).Value);
			Assert.Equal(1, ((TagByte)data["hardcore"]).Value);
			Assert.Equal(-12, ((TagInt)data["SpawnX"]).Value);
			Assert.Equal(70, ((TagInt)data["SpawnY"]).Value);
			Assert.Equal(42, game.Seed);
			Assert.True(Main.IsModified);
		}

		[Fact]
		public void Player_CreatesSpawnAndFollowsTheGameTypeWithItsAbilities()
		{
			TagCompound abilities = new TagCompound("abilities");
			abilities.Items.Add(new TagByte("flying"));
			abilities.Items.Add(new TagByte("mayfly"));
			TagCompound data = new TagCompound(string.Empty);
			data.Items.Add(new TagInt("playerGameType"));
			data.Items.Add(new TagByte("OnGround", 1));
			data.Items.Add(abilities);

			PlayerInformationDataModel player = new PlayerInformationDataModel(data);
			// The constructor adds SpawnX, SpawnY and SpawnZ int tags when the compound lacks
			// them.
			Assert.True(data.Contains("SpawnX", TagType.Int) && data.Contains("SpawnY", TagType.Int) && data.Contains("SpawnZ", TagType.Int));

			// Besides writing playerGameType, Creative sets flying, mayfly and OnGround to 1, and
			// Survival sets them back to 0.
			player.GameType = SoloGameType.Creative;
			Assert.Equal(1, ((TagInt)data["playerGameType"]).Value);
			Assert.Equal(new byte[] { 1, 1, 1 }, new[] { ((TagByte)abilities["flying"]).Value, ((TagByte)abilities["mayfly"]).Value, ((TagByte)data["OnGround"]).Value });

			player.GameType = SoloGameType.Survival;
			Assert.Equal(0, ((TagInt)data["playerGameType"]).Value);
			Assert.Equal(new byte[] { 0, 0, 0 }, new[] { ((TagByte)abilities["flying"]).Value, ((TagByte)abilities["mayfly"]).Value, ((TagByte)data["OnGround"]).Value });
		}

		[Fact]
		public void Inventory_ShowsTheSlotsAndKeepsTheListInStep()
		{
			NBTFile file = OpenEmptyFile();
			TagList list = new TagList("Inventory") { Type = TagType.Compound };
			list.Items.Add(InventoryItemDataModel.CreateItemTag(276, 0, SlotsEnum.Hotbar1));
			TagCompound wool = InventoryItemDataModel.CreateItemTag(35, 14, SlotsEnum.Inventory1);
			((TagByte)wool["Count"]).Value = 40;
			list.Items.Add(wool);
			// Slot 80 is no SlotsEnum member, so this compound gets no view but must still be
			// saved unchanged.
			TagCompound outside = InventoryItemDataModel.CreateItemTag(1, 0, SlotsEnum.Hotbar1);
			((TagByte)outside["Slot"]).Value = 80;
			list.Items.Add(outside);
			file.Root.Items.Add(list);

			// A bare player file: LoadDataInformation takes its root as the player.
			PlayerInformationDataModel player = new PlayerInformationDataModel(file.Root);
			InventoryDataModel inventory = new InventoryDataModel(player.GetData()["Inventory"] as TagList);
			Dictionary<SlotsEnum, InventoryItemDataModel> slots = inventory.Items.ToDictionary(p => p.Slot);

			// One view per enum member, in enum order, whether or not the list holds a compound
			// for that slot.
			Assert.Equal(System.Enum.GetValues(typeof(SlotsEnum)).Cast<SlotsEnum>(), inventory.Items.Select(p => p.Slot));
			Assert.Same(Definition("Diamond Sword"), slots[SlotsEnum.Hotbar1].Definition);
			Assert.Same(Definition("Red Wool"), slots[SlotsEnum.Inventory1].Definition);
			Assert.Equal(40, slots[SlotsEnum.Inventory1].Count);
			Assert.Equal(-1, slots[SlotsEnum.Head].Definition.Id);

			InventoryItemDataModel picked = slots[SlotsEnum.Hotbar2];
			picked.Count = 40;
			// Choosing a definition for an empty slot adds its compound to the list and types the
			// list Compound; the test expects Snowball to leave a count of 16 where 40 was set.
			picked.Definition = Definition("Snowball");
			Assert.Contains(list.Items, p => ReferenceEquals(p, picked.GetData()));
			Assert.Equal(TagType.Compound, list.Type);
			Assert.Equal(332, ((TagShort)picked.GetData()["id"]).Value);
			Assert.Equal(16, picked.Count);
			Main.IsModified = false;
			picked.Slot = SlotsEnum.Hotbar3;
			Assert.True(Main.IsModified);

			// Choosing the id -1 entry empties the slot and removes its compound from the list.
			slots[SlotsEnum.Hotbar1].Definition = Main.ItemsDefinitionSource.First(p => p.Id == -1);
			Assert.DoesNotContain(list.Items, p => ReferenceEquals(p, slots[SlotsEnum.Hotbar1].GetData()));

			string copy = Path.GetTempFileName();
			file.SaveAs(copy);
			// Every saved compound is read back as Slot, id, Count and Damage and compared, order
			// aside, with the filled slots plus the slot-80 compound.
			var saved = ((TagList)NBTFile.OpenFile(copy).Root["Inventory"]).Items.Cast<TagCompound>()
				.Select(p => (((TagByte)p["Slot"]).Value, ((TagShort)p["id"]).Value, ((TagByte)p["Count"]).Value, ((TagShort)p["Damage"]).Value));
			var shown = inventory.Items.Where(p => p.IsNotChunk).Select(p => ((byte)p.Slot, p.ID, p.Count, p.Damage)).Append(((byte)80, (short)1, (byte)1, (short)0));
			Assert.Equal(shown.OrderBy(p => p.Item1), saved.OrderBy(p => p.Item1));
		}

		[Fact]
		public void OptionsAndServers_AreSavedAndReadBack()
		{
			// Saved options are what GetOptions reads back, so the ones found first are restored
			// in finally.
			Options original = Options.GetOptions();
			try
			{
				OptionsDataModel options = new OptionsDataModel(new Options());
				options.BackupFile = false;
				options.LoadLastFile = true;
				options.LastFile = "level.dat";
				options.Save();
				Options read = Options.GetOptions();
				Assert.Equal((false, true, "level.dat"), (read.BackupFile, read.LoadLastFile, read.LastFile));
			}
			finally
			{
				Options.SetOptions(original);
			}

			// The Options view's new-item row builds a server this way.
			ServerDefinitionDataModel server = new ServerDefinitionDataModel { Name = "Test server", Directory = "worlds" };
			Main.ServerDefinitions.Add(server);
			try
			{
				// GetServerList must read back what SaveServers wrote; finally removes the test
				// server and saves the list again.
				Main.SaveServers();
				Assert.Contains(ServerDefinition.GetServerList(), p => p.Name == "Test server" && p.Directory == "worlds");
			}
			finally
			{
				Main.ServerDefinitions.Remove(server);
				Main.SaveServers();
			}
		}
	}
}
