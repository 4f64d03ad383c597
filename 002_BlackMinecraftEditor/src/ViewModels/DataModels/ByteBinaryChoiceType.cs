namespace Black.Minecraft.Editor.ViewModels.DataModels
{
	/// <summary>
	/// A flag a save stores as a byte, such as allowCommands and hardcore.
	/// </summary>
	public enum ByteBinaryChoiceType : byte
	{
		No = 0,
		Yes = 1
	}
}
