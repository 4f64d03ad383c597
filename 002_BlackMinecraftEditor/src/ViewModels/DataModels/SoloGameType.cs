namespace Black.Minecraft.Editor.ViewModels.DataModels
{
	/// <summary>
	/// The game type a save stores as an int.
	/// </summary>
	public enum SoloGameType
	{
		Survival = 0,
		Creative = 1
	}
}
