/*
 * Exposes the world settings held in an NBT compound as bindable properties: commands, game mode,
 * name, seed, hardcore flag and spawn X and Y. Each getter reads the named tag from the compound,
 * and each setter writes straight into that tag. The compound is therefore changed in place, and
 * GetData returns the same edited object. A setter raises change notification and marks the main
 * view model as modified only when the value really changes.
 */
using Black.Minecraft.Editor.ViewModels.Core;
using Black.NBT;

namespace Black.Minecraft.Editor.ViewModels.DataModels
{
    public class GameInformationViewModel : BaseViewModel
    {
        #region Attribut(s) Privé(s)
        /// <summary>
        /// The compound is shared with the caller, so edits made here are visible through any other
        /// reference to it.
        /// </summary>
        TagCompound _data;
        #endregion

        #region Propriété(s) Publique(s)
        public ByteBinaryChoiceType AllowCommands
        {
            get
            {
                // The stored byte is cast to ByteBinaryChoiceType. The entry must be a TagByte, or
                // the cast throws.
                return (ByteBinaryChoiceType)((TagByte)_data["allowCommands"]).Value;
            }
            set
            {
                TagByte item = (TagByte)_data["allowCommands"];
                // Comparing first means that rebinding the same choice neither raises
                // PropertyChanged nor sets IsModified.
                if (item.Value != (byte)value)
                {
                    item.Value = (byte)value;
                    OnPropertyChanged("AllowCommands");
                    // The flag is set after the tag is written, so the compound already holds the
                    // new value when IsModified changes.
                    MainViewModel.Instance.IsModified = true;
                }
            }
        }

        public SoloGameType GameType
        {
            get
            {
                return (SoloGameType)((TagInt)_data["GameType"]).Value;
            }
            set
            {
                // GameType is stored as a TagInt. The stored int is cast to SoloGameType for the
                // comparison, and the new value is written back as an int.
                SoloGameType item = (SoloGameType)((TagInt)_data["GameType"]).Value;
                if (item != value)
                {
                    ((TagInt)_data["GameType"]).Value = (int)value;
                    OnPropertyChanged("GameType");
                    MainViewModel.Instance.IsModified = true;
                }
            }
        }

        public string LevelName
        {
            get
            {
                return ((TagString)_data["LevelName"]).Value;
            }
            set
            {
                TagString item = (TagString)_data["LevelName"];
                if (item.Value != value)
                {
                    item.Value = value;
                    OnPropertyChanged("LevelName");
                    MainViewModel.Instance.IsModified = true;
                }
            }
        }

        /// <summary>
        /// Seed has only a getter, so RandomSeed can be shown but never changed through this view
        /// model.
        /// </summary>
        public long Seed
        {
            get
            {
                return ((TagLong)_data["RandomSeed"]).Value;
            }
        }

        public ByteBinaryChoiceType IsHardcore
        {
            get
            {
                return (ByteBinaryChoiceType)((TagByte)_data["hardcore"]).Value;
            }
            set
            {
                TagByte item = (TagByte)_data["hardcore"];
                if (item.Value != (byte)value)
                {
                    item.Value = (byte)value;
                    OnPropertyChanged("IsHardcore");
                    MainViewModel.Instance.IsModified = true;
                }
            }
        }

        public int SpawnX
        {
            get
            {
                return ((TagInt)_data["SpawnX"]).Value;
            }
            set
            {
                TagInt item = (TagInt)_data["SpawnX"];
                if (item.Value != value)
                {
                    item.Value = value;
                    OnPropertyChanged("SpawnX");
                    MainViewModel.Instance.IsModified = true;
                }
            }
        }

        public int SpawnY
        {
            get
            {
                return ((TagInt)_data["SpawnY"]).Value;
            }
            set
            {
                TagInt item = (TagInt)_data["SpawnY"];
                if (item.Value != value)
                {
                    item.Value = value;
                    OnPropertyChanged("SpawnY");
                    MainViewModel.Instance.IsModified = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// No copy is made. The compound passed in must hold every key these properties read.
        /// </summary>
        public GameInformationViewModel(TagCompound data)
            : base()
        {
            _data = data;
        }

        public TagCompound GetData()
        {
            return _data;
        }
    }
}
