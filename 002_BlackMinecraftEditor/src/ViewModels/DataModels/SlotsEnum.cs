/*
 * Lists the player slots the editor shows, each valued as the Slot byte stored in an inventory
 * compound; InventoryDataModel builds one slot view per member, in this order.
 */
namespace Black.Minecraft.Editor.ViewModels.DataModels
{
	/// <summary>
	/// A player inventory slot, valued as the Slot byte the game writes.
	/// </summary>
	public enum SlotsEnum : byte
	{
		Hotbar1 = 0,
		Hotbar2 = 1,
		Hotbar3 = 2,
		Hotbar4 = 3,
		Hotbar5 = 4,
		Hotbar6 = 5,
		Hotbar7 = 6,
		Hotbar8 = 7,
		Hotbar9 = 8,
		Inventory1 = 9,
		Inventory2 = 10,
		Inventory3 = 11,
		Inventory4 = 12,
		Inventory5 = 13,
		Inventory6 = 14,
		Inventory7 = 15,
		Inventory8 = 16,
		Inventory9 = 17,
		Inventory10 = 18,
		Inventory11 = 19,
		Inventory12 = 20,
		Inventory13 = 21,
		Inventory14 = 22,
		Inventory15 = 23,
		Inventory16 = 24,
		Inventory17 = 25,
		Inventory18 = 26,
		Inventory19 = 27,
		Inventory20 = 28,
		Inventory21 = 29,
		Inventory22 = 30,
		Inventory23 = 31,
		Inventory24 = 32,
		Inventory25 = 33,
		Inventory26 = 34,
		Inventory27 = 35,
		/// <summary>
		/// The armour slots jump to 100 to 103, so Slot bytes 36 to 99 match no member.
		/// </summary>
		Feet = 100,
		Legs = 101,
		Chest = 102,
		Head = 103
	}
}
