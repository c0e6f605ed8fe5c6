using UnityEngine;
using Xunit;

public class ItemSelectorTests : EngineTest
{
	InLevel level;
	ButtonSelectionManager items;
	PlayerLevelManager playerLevel;
	ItemInventoryContentSaveState saved;
	UO_Inventory inventory;
	DonePlayerHealth health;

	// A level entered with a small health pack (ID 0, two owned) in item slot 1 and a big one
	// (ID 1, one owned) in slot 2, as the main screen equipped them, and the player down to 40 health.
	void EnterLevel()
	{
		level = InLevel.Load(l =>
		{
			playerLevel = l.playerInfo.GetComponent<PlayerLevelManager>();
			playerLevel.levelDrivenMaxNumberOfItemSmall = playerLevel.levelDrivenMaxNumberOfItemBig = 3;
			// The item page's answer to the main screen's RetrieveEquipmentID: no chip, then the two slots.
			l.player.SendMessage("SetEquippedItemsID", new[] { -1, 0, 1 });
			saved = l.playerInfo.GetComponent<ItemInventoryContentSaveState>();
			inventory = GameObject.FindGameObjectWithTag("MenuInventory").GetComponent<UO_Inventory>();
			saved.ItemNumbers[0] = inventory.UO_items[0].numberOfItem = 2;
			saved.ItemNumbers[1] = inventory.UO_items[1].numberOfItem = 1;
		});
		items = level.itemButtons.GetComponent<ButtonSelectionManager>();
		health = level.player.GetComponent<DonePlayerHealth>();
		health.TakeDamage(60);
		PlayerLoop.RunFrames(2);
	}

	int Counter { get { return items.textCounter.RemainingChip; } }

	// Opens the selector with a long click and picks the item in the given slot.
	void Pick(int slot)
	{
		level.itemButtons.SendMessage("ButtonLongClicked");
		PlayerLoop.RunSeconds(1);
		items.buttonSelection[slot].SendMessage("ButtonClicked");
		PlayerLoop.RunSeconds(1);
	}

	[Fact]
	public void UsingAHealthPackFromTheSelectorRaisesHealthAndUsesTheItem()
	{
		EnterLevel();
		Assert.Equal(2, Counter);
		level.itemButtons.SendMessage("ButtonClicked");
		PlayerLoop.RunFrames(2);
		Assert.Equal(65f, health.health);
		Assert.Equal(1, Counter);
		Assert.Equal(1, saved.ItemNumbers[0]);
		Assert.Equal(1, inventory.UO_items[0].numberOfItem);

		// Open the selector, pick the big pack in the second slot, then use it: the last one goes.
		Pick(2);
		Assert.Equal(1, items.GetActualItemIDOnButton());
		Assert.Equal("ItemIcon1", items.GetComponent<EnergyBarToolkit.EnergyBarRenderer>().textureBar.name);
		Assert.Equal(1, Counter);
		level.itemButtons.SendMessage("ButtonClicked");
		PlayerLoop.RunFrames(2);
		Assert.Equal(100f, health.health);
		Assert.Equal(0, Counter);
		Assert.Equal(0, saved.ItemNumbers[1]);
		Assert.Equal(0, inventory.UO_items[1].numberOfItem);
		NoExceptions();
	}

	// The bars take touches: a held touch on the item button opens the selector, a tap on a slot picks its item.
	[Fact]
	public void HoldingTheItemBarOpensTheSelectorAndATapOnASlotPicksIt()
	{
		EnterLevel();
		level.player.GetComponent<TouchLogic>().enabled = false; // the touches are not meant for the look and move controls
		items.GetComponent<EnergyBarToolkit.EnergyBarRenderer>().screenPosition = new Vector2(0.9f, 0.8f);
		HostInput.Hold(0.9f * Screen.width + 0.5f, 0.8f * Screen.height + 0.5f, 1);
		PlayerLoop.RunSeconds(2);
		HostInput.Tap(0.1f * Screen.width + 0.5f, 0.45f * Screen.height + 0.5f);
		PlayerLoop.RunSeconds(1);
		Assert.Equal(1, items.GetActualItemIDOnButton());
		NoExceptions();
	}

	[Fact]
	public void AnEmptySlotOrAHealthyPlayerUsesNothing()
	{
		EnterLevel();
		Pick(2);
		level.itemButtons.SendMessage("ButtonClicked");
		health.TakeDamage(60);
		level.itemButtons.SendMessage("ButtonClicked");
		PlayerLoop.RunFrames(2);
		Assert.Equal(40f, health.health);
		Assert.Equal(0, Counter);
		Assert.Equal(0, saved.ItemNumbers[1]);

		// Back on the small pack with 95 health: refused, nothing used.
		health.IncreaseHealth(55);
		Pick(1);
		level.itemButtons.SendMessage("ButtonClicked");
		PlayerLoop.RunFrames(2);
		Assert.Equal(95f, health.health);
		Assert.Equal(2, Counter);
		Assert.Equal(2, saved.ItemNumbers[0]);
		NoExceptions();
	}

	// The brain chip (ID 7), one owned, alone on the item button: it works once, and after its
	// recharge the level has no chip left for it.
	[Fact]
	public void AChipIsSpentWhenItStartsAndRefusedOnceNoneRemains()
	{
		level = InLevel.Load(l =>
		{
			l.playerInfo.GetComponent<PlayerLevelManager>().levelDrivenMaxNumberOfChip = 3;
			l.playerInfo.GetComponent<ItemInventoryContentSaveState>().ItemNumbers[7] = 1;
			l.player.SendMessage("SetEquippedItemsID", new[] { 7, -1, -1 });
		});
		items = level.itemButtons.GetComponent<ButtonSelectionManager>();
		TouchLogic touch = level.player.GetComponent<TouchLogic>();
		ChipInformation chip = level.playerInfo.GetComponent<ChipLevelSaveState>().chipInformation[1];
		chip.effectDuration = chip.waitTimeToRecharge = 1;
		Assert.Equal(1, Counter);
		level.itemButtons.SendMessage("ButtonClicked");
		PlayerLoop.RunFrames(2);
		Assert.True(touch.enableSelectionOfEnemyBrain);
		Assert.Equal(0, Counter);

		PlayerLoop.RunSeconds(3);
		Assert.False(touch.enableSelectionOfEnemyBrain);
		Assert.False(chip.isUsingNow);
		level.itemButtons.SendMessage("ButtonClicked");
		PlayerLoop.RunFrames(2);
		Assert.False(touch.enableSelectionOfEnemyBrain);
		Assert.Equal(1, level.playerInfo.GetComponent<PlayerLevelManager>().usedChipInThisLevel);
		NoExceptions();
	}
}
