/*
 * Exposes a save's player compound for binding: food level, game mode, position, spawn point and
 * experience level, each read and written in place on its named tag. Changed values raise a
 * notification and set MainViewModel.Instance.IsModified. Changing the game mode also rewrites the
 * ground and flight flags to agree with the new mode.
 */
using Black.Minecraft.Editor.ViewModels.Core;
using Black.NBT;
using System;

namespace Black.Minecraft.Editor.ViewModels.DataModels
{
	public class PlayerInformationDataModel : BaseViewModel
	{
		#region Variables

		/// <summary>
		/// Must contain every tag the properties read, with the cast types used; only the spawn
		/// tags are created when missing.
		/// </summary>
		private TagCompound _data;

		#endregion Variables

		#region Properties

		public int FoodLevel
		{
			get { return ((TagInt)_data["foodLevel"]).Value; }
			set
			{
				TagInt obj = (TagInt)_data["foodLevel"];
				if (obj.Value != value)
				{
					obj.Value = value;
					OnPropertyChanged("FoodLevel");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public SoloGameType GameType
		{
			get { return (SoloGameType)((TagInt)_data["playerGameType"]).Value; }
			set
			{
				SoloGameType gameType = (SoloGameType)((TagInt)_data["playerGameType"]).Value;
				if (gameType != value)
				{
					((TagInt)_data["playerGameType"]).Value = (int)value;
					OnPropertyChanged("GameType");
					// ChangePlayerGameMode reads GameType back after the tag is written, so the
					// new mode is already stored; it also sets IsModified.
					ChangePlayerGameMode();
				}
			}
		}

		public double PosX
		{
			// Pos is a list of three doubles in x, y, z order, read by index 0, 1 and 2.
			get { return ((TagDouble)((TagList)_data["Pos"])[0]).Value; }
			set
			{
				TagDouble obj = (TagDouble)((TagList)_data["Pos"])[0];
				if (obj.Value != value)
				{
					obj.Value = value;
					OnPropertyChanged("PosX");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public double PosY
		{
			get { return ((TagDouble)((TagList)_data["Pos"])[1]).Value; }
			set
			{
				TagDouble obj = (TagDouble)((TagList)_data["Pos"])[1];
				if (obj.Value != value)
				{
					obj.Value = value;
					OnPropertyChanged("PosY");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public double PosZ
		{
			get { return ((TagDouble)((TagList)_data["Pos"])[2]).Value; }
			set
			{
				TagDouble obj = (TagDouble)((TagList)_data["Pos"])[2];
				if (obj.Value != value)
				{
					obj.Value = value;
					OnPropertyChanged("PosZ");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public int SpawnX
		{
			get { return ((TagInt)_data["SpawnX"]).Value; }
			set
			{
				TagInt obj = (TagInt)_data["SpawnX"];
				if (obj.Value != value)
				{
					obj.Value = value;
					OnPropertyChanged("SpawnX");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public int SpawnY
		{
			get { return ((TagInt)_data["SpawnY"]).Value; }
			set
			{
				TagInt obj = (TagInt)_data["SpawnY"];
				if (obj.Value != value)
				{
					obj.Value = value;
					OnPropertyChanged("SpawnY");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public int SpawnZ
		{
			get { return ((TagInt)_data["SpawnZ"]).Value; }
			set
			{
				TagInt obj = (TagInt)_data["SpawnZ"];
				if (obj.Value != value)
				{
					obj.Value = value;
					OnPropertyChanged("SpawnZ");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		public int XpLevel
		{
			get { return ((TagInt)_data["XpLevel"]).Value; }
			set
			{
				TagInt obj = (TagInt)_data["XpLevel"];
				if (obj.Value != value)
				{
					obj.Value = value;
					OnPropertyChanged("XpLevel");
					MainViewModel.Instance.IsModified = true;
				}
			}
		}

		#endregion Properties

		#region Constructors

		public PlayerInformationDataModel(TagCompound data)
		{
			// A null compound is rejected up front, since every property dereferences it.
			if (data == null) { throw new ArgumentNullException("data", "The player node is corrupted or does not exist."); }
			_data = data;
			// Spawn tags are added when absent so SpawnX, SpawnY and SpawnZ can be read and bound
			// without failing.
			if (_data["SpawnX"] == null) { _data.Items.Add(new TagInt("SpawnX")); }
			if (_data["SpawnY"] == null) { _data.Items.Add(new TagInt("SpawnY")); }
			if (_data["SpawnZ"] == null) { _data.Items.Add(new TagInt("SpawnZ")); }
		}

		#endregion Constructors

		#region Functions

		public TagCompound GetData()
		{
			return _data;
		}

		/// <summary>
		/// Survival clears OnGround and sets flying and mayfly to 0; any other mode keeps OnGround
		/// as it is and sets both abilities to 1. The abilities compound with flying and mayfly
		/// tags must exist.
		/// </summary>
		private void ChangePlayerGameMode()
		{
			(_data["OnGround"] as TagByte).Value = GameType == SoloGameType.Survival ? (byte)0 : (_data["OnGround"] as TagByte).Value;
			(_data["playerGameType"] as TagInt).Value = (int)GameType;

			TagCompound abilities = (_data["abilities"] as TagCompound);
			((TagByte)abilities["flying"]).Value = GameType == SoloGameType.Survival ? (byte)0 : (byte)1;
			((TagByte)abilities["mayfly"]).Value = GameType == SoloGameType.Survival ? (byte)0 : (byte)1;
			MainViewModel.Instance.IsModified = true;
		}

		#endregion Functions
	}
}
