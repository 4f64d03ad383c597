namespace Black.Minecraft.Editor.ViewModels.DataModels
{
	/// <summary>
	/// The armour place of a catalogue item, stored in the catalogue as a byte.
	/// </summary>
	public enum EquipmentType : byte
	{
		None = 0,
		Head = 1,
		Chest = 2,
		Legs = 3,
		Feet = 4
	}
}
