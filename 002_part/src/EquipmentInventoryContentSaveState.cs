/*
 * Rebuilds a saved equipment inventory on the menu's equipment page and keeps the saved firearm
 * stats and ammo counts. Start looks up the scene objects, prefab objects and their Item
 * components by name and tag. The LoadEquipmentObject coroutine then reads the saved item IDs,
 * picks up each matching Item, re-equips the saved weapons one category at a time, and finally
 * messages the "StartButton" object. SaveGunAttributes and SaveShotgunAttributes write level stats
 * into both this object and the weapon spec objects. Clip counters and a listener object talk to
 * other objects through SendMessage. GunSpecReference and ShotgunSpecReference are not assigned
 * here and must be set before the save or load methods run.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class EquipmentInventoryContentSaveState : MonoBehaviour {
  [HideInInspector]
  public GameObject equipmentPage;
  [SerializeField]
  public int[] InventoryContentID;
  [SerializeField]
  public int[] InventoryContentID2;
  [SerializeField]
  public int[] InventoryContentZero;
  public WeaponInventoryContentSaveState weaponInventoryContentSave;
  public GunM9 gunM9Script;
  public Shotgun shotgunScript;
  /// <summary>
  /// SaveGunAttributes fills these four gun stats, and LoadEquipmentObject copies them back onto
  /// GunSpecReference; the shotgun fields below follow the same path with ShotgunSpecReference.
  /// </summary>
  public float gunRange;
  public float gunDamage;
  public float gunfireRate;
  public float gunfireRetard;
  public float shotgunRange;
  public float shotgunDamage;
  public float shotgunfireRate;
  public float shotgunfireRetard;
  [HideInInspector]
  public GunM9 GunSpecReference;
  [HideInInspector]
  public Shotgun ShotgunSpecReference;
  /// <summary>
  /// Clip count that is restored as both the ammo Item's stack and the gun's clips when loading;
  /// AddOneGunClip raises it by one.
  /// </summary>
  public int actualGunClips;
  public int gunBulletsLeft;
  public int gunTotalBullets;
  public int gunUsedBullets;
  public int gunClips;
  public int actualShotgunClips;
  public int shotgunBulletsLeft;
  public int shotgunTotalBullets;
  public int shotgunUsedBullets;
  public int shotgunClips;
  /// <summary>
  /// Restored as the knife Item's stack and as the knife count on the equipment check when an ID of
  /// 0 is loaded.
  /// </summary>
  public int knivesNumber;
  /// <summary>
  /// Stack size given to each distraction Item spawned during loading or by
  /// PickWeaponExplosiveDistraction, also passed to SetDistraction7Count.
  /// </summary>
  public int distraction7Number;
  /// <summary>
  /// Scene objects that Start finds by name; only the first ten get assigned in the shown code.
  /// </summary>
  private GameObject PFB_Weapon_Knife;
  private GameObject PFB_Weapon_Brick;
  private GameObject PFB_Weapon_DonaldDistraction;
  private GameObject PFB_Weapon_FireAxe;
  private GameObject PFB_Weapon_Gun9mm;
  private GameObject PFB_Weapon_GunAmmo;
  private GameObject PFB_Weapon_Pipe;
  private GameObject PFB_Weapon_Plank;
  private GameObject PFB_Weapon_Shotgun;
  private GameObject PFB_Weapon_ShotgunAmmo;
  private GameObject PFB_Weapon_Add1;
  private GameObject PFB_Weapon_Add2;
  private GameObject PFB_Weapon_Add3;
  private GameObject PFB_Weapon_Add4;
  private GameObject PFB_Weapon_Add5;
  /// <summary>
  /// Item components of the objects above, which the loading code uses to call PickUpItem.
  /// </summary>
  private Item PFB_Weapon_Knife_Item;
  private Item PFB_Weapon_Brick_Item;
  private Item PFB_Weapon_DonaldDistraction_Item;
  private Item PFB_Weapon_FireAxe_Item;
  private Item PFB_Weapon_Gun9mm_Item;
  private Item PFB_Weapon_GunAmmo_Item;
  private Item PFB_Weapon_Pipe_Item;
  private Item PFB_Weapon_Plank_Item;
  private Item PFB_Weapon_Shotgun_Item;
  private Item PFB_Weapon_ShotgunAmmo_Item;
  private Item PFB_Weapon_Add1_Item;
  private Item PFB_Weapon_Add2_Item;
  private Item PFB_Weapon_Add3_Item;
  private Item PFB_Weapon_Add4_Item;
  private Item PFB_Weapon_Add5_Item;
  /// <summary>
  /// Currently equipped IDs per category, where 0 means nothing is equipped; the loading loop skips
  /// a saved ID that equals one of them, so that item is picked up only once, in the equip section.
  /// </summary>
  public int equippedFireWeaponID;
  public int equippedMeleeID;
  public int equippedDistractionID;
  public Character character;
  public InventoryDisplay inventoryDisplay;
  public CharacterEquipmentCheck inventoryWeaponsNumber;
  private GameObject startButton_GO;
  /// <summary>
  /// Object that GetFireWeaponsAmmoInfo stores; it stays null until then, so the clip adders do not
  /// forward anything before a caller has asked.
  /// </summary>
  private GameObject ammoButtonListener;

  public virtual void Awake() {

  }

  /// <summary>
  /// Every Find here must locate an active object, because each result is used at once through
  /// GetComponent or a cast with no null check, and a missing object throws.
  /// </summary>
  public virtual void Start() {
    startButton_GO = GameObject.Find("StartButton");
    equipmentPage = GameObject.FindGameObjectWithTag("MenuEquipmentPage");
    // Character and InventoryDisplay sit on the equipment page object, and the load coroutine
    // later uses them to equip items.
    character = (Character) equipmentPage.GetComponent("Character");
    inventoryDisplay = (InventoryDisplay) equipmentPage.GetComponent("InventoryDisplay");
    weaponInventoryContentSave = (WeaponInventoryContentSaveState) GameObject.FindGameObjectWithTag("PlayerInformation").GetComponent("WeaponInventoryContentSaveState");
    inventoryWeaponsNumber = (CharacterEquipmentCheck) GameObject.FindGameObjectWithTag("MenuEquipmentPage").GetComponent("CharacterEquipmentCheck");
    gunM9Script = (GunM9) GameObject.Find("GO_GunM9").GetComponent("GunM9");
    shotgunScript = (Shotgun) GameObject.Find("GO_Shotgun").GetComponent("Shotgun");
    PFB_Weapon_Knife = GameObject.Find("PFB_Weapon_Knife");
    PFB_Weapon_Brick = GameObject.Find("PFB_Weapon_Brick");
    PFB_Weapon_DonaldDistraction = GameObject.Find("PFB_Weapon_DonaldDistraction");
    PFB_Weapon_FireAxe = GameObject.Find("PFB_Weapon_FireAxe");
    PFB_Weapon_Gun9mm = GameObject.Find("PFB_Weapon_Gun9mm");
    PFB_Weapon_GunAmmo = GameObject.Find("PFB_Weapon_GunAmmo");
    PFB_Weapon_Pipe = GameObject.Find("PFB_Weapon_Pipe");
    PFB_Weapon_Plank = GameObject.Find("PFB_Weapon_Plank");
    PFB_Weapon_Shotgun = GameObject.Find("PFB_Weapon_ShotGun");
    PFB_Weapon_ShotgunAmmo = GameObject.Find("PFB_Weapon_ShotgunAmmo");
    PFB_Weapon_Knife_Item = (Item) PFB_Weapon_Knife.GetComponent("Item");
    PFB_Weapon_Brick_Item = (Item) PFB_Weapon_Brick.GetComponent("Item");
    PFB_Weapon_DonaldDistraction_Item = (Item) PFB_Weapon_DonaldDistraction.GetComponent("Item");
    PFB_Weapon_FireAxe_Item = (Item) PFB_Weapon_FireAxe.GetComponent("Item");
    PFB_Weapon_Gun9mm_Item = (Item) PFB_Weapon_Gun9mm.GetComponent("Item");
    PFB_Weapon_GunAmmo_Item = (Item) PFB_Weapon_GunAmmo.GetComponent("Item");
    PFB_Weapon_Pipe_Item = (Item) PFB_Weapon_Pipe.GetComponent("Item");
    PFB_Weapon_Plank_Item = (Item) PFB_Weapon_Plank.GetComponent("Item");
    PFB_Weapon_Shotgun_Item = (Item) PFB_Weapon_Shotgun.GetComponent("Item");
    PFB_Weapon_ShotgunAmmo_Item = (Item) PFB_Weapon_ShotgunAmmo.GetComponent("Item");
  }

  public virtual void SaveGunAttributes(int Level) {
    // Level indexes all four per-level arrays, so it must be lower than each array's length. For
    // example, Level 2 copies element 2 of each array into the saved fields and the live fields.
    gunRange = GunSpecReference.rangesForLevel[Level];
    gunDamage = GunSpecReference.damagesForLevel[Level];
    gunfireRate = GunSpecReference.fireRateForLevel[Level];
    gunfireRetard = GunSpecReference.fireRetardForLevel[Level];
    GunSpecReference.range = GunSpecReference.rangesForLevel[Level];
    GunSpecReference.damage = GunSpecReference.damagesForLevel[Level];
    GunSpecReference.fireRate = GunSpecReference.fireRateForLevel[Level];
    GunSpecReference.fireRetardWaitTime = GunSpecReference.fireRetardForLevel[Level];
    // Runs after the live fields are set, so the weapon applies the stats of the new level.
    GunSpecReference.SetWeaponValues_ForC();
  }

  public virtual void SaveShotgunAttributes(int Level) {
    // Shotgun version of the same steps: it saves the stats for this level, sets them live, then
    // applies them.
    shotgunRange = ShotgunSpecReference.rangesForLevel[Level];
    shotgunDamage = ShotgunSpecReference.damagesForLevel[Level];
    shotgunfireRate = ShotgunSpecReference.fireRateForLevel[Level];
    shotgunfireRetard = ShotgunSpecReference.fireRetardForLevel[Level];
    ShotgunSpecReference.range = ShotgunSpecReference.rangesForLevel[Level];
    ShotgunSpecReference.damage = ShotgunSpecReference.damagesForLevel[Level];
    ShotgunSpecReference.fireRate = ShotgunSpecReference.fireRateForLevel[Level];
    ShotgunSpecReference.fireRetardWaitTime = ShotgunSpecReference.fireRetardForLevel[Level];
    ShotgunSpecReference.SetWeaponValues_ForC();
  }

  public virtual IEnumerator LoadEquipmentObject(bool _shopTutorialEnded) {
    // Runs as a coroutine because the equip steps wait between a pickup and the inventory scan.
    // Tutorial state is passed on first, and the saved stats are pushed back onto both weapon
    // specs before any item is picked up.
    character.SetTutorialDone(_shopTutorialEnded);
    inventoryDisplay.SetTutorialDone(_shopTutorialEnded);
    GunSpecReference.range = gunRange;
    GunSpecReference.damage = gunDamage;
    GunSpecReference.fireRate = gunfireRate;
    GunSpecReference.fireRetardWaitTime = gunfireRetard;
    ShotgunSpecReference.range = shotgunRange;
    ShotgunSpecReference.damage = shotgunDamage;
    ShotgunSpecReference.fireRate = shotgunfireRate;
    ShotgunSpecReference.fireRetardWaitTime = shotgunfireRetard;
    // Keeps a reference to the saved IDs before the field gets a new array, so the loop below
    // walks the saved list and not the fresh one.
    InventoryContentID2 = InventoryContentID;
    InventoryContentID = new UnityScript.Lang.Array(InventoryContentZero).ToBuiltin(typeof(int)) as int[];
    // The saved array is walked in its stored order. Equipped weapons are skipped in this loop,
    // while knives, ammo and unequipped weapons are picked up as they are met.
    for (int i = 0; i < InventoryContentID2.Length; i++) {
      if (InventoryContentID2[i] == 1) {
        if (equippedFireWeaponID != 1) PFB_Weapon_Gun9mm_Item.PickUpItem();
      } else if (InventoryContentID2[i] == 2) {
        if (equippedFireWeaponID != 2) PFB_Weapon_Shotgun_Item.PickUpItem();
      } else if (InventoryContentID2[i] == 8) {
        // Ammo counts go to the gun script before the pickup. The clip count is also used as the
        // ammo stack, so a save with 3 clips gives a stack of 3.
        gunM9Script.bulletsLeft = gunBulletsLeft;
        gunM9Script.totalBullets = gunTotalBullets;
        gunM9Script.usedBullets = gunUsedBullets;
        gunM9Script.clips = actualGunClips;
        PFB_Weapon_GunAmmo_Item.stack = actualGunClips;
        PFB_Weapon_GunAmmo_Item.PickUpItem();
      } else if (InventoryContentID2[i] == 9) {
        shotgunScript.bulletsLeft = shotgunBulletsLeft;
        shotgunScript.totalBullets = shotgunTotalBullets;
        shotgunScript.usedBullets = shotgunUsedBullets;
        shotgunScript.clips = actualShotgunClips;
        PFB_Weapon_ShotgunAmmo_Item.stack = actualShotgunClips;
        PFB_Weapon_ShotgunAmmo_Item.PickUpItem();
      } else if (InventoryContentID2[i] == 0) {
        // The knife stack and the equipment check's knife count both come from knivesNumber before
        // the pickup.
        PFB_Weapon_Knife_Item.stack = knivesNumber;
        inventoryWeaponsNumber.knivesNumberInInventory = knivesNumber;
        PFB_Weapon_Knife_Item.PickUpItem();
      } else if (InventoryContentID2[i] == 6) {
        if (equippedMeleeID != 6) PFB_Weapon_FireAxe_Item.PickUpItem();
      } else if (InventoryContentID2[i] == 3) {
        if (equippedMeleeID != 3) PFB_Weapon_Brick_Item.PickUpItem();
      } else if (InventoryContentID2[i] == 5) {
        if (equippedMeleeID != 5) PFB_Weapon_Pipe_Item.PickUpItem();
      } else if (InventoryContentID2[i] == 4) {
        if (equippedMeleeID != 4) PFB_Weapon_Plank_Item.PickUpItem();
      } else if (InventoryContentID2[i] == 7) {
        if (equippedDistractionID != 7) {
          // The distraction is picked up from a new copy of its prefab, not from the found object.
          // The copy gets the prefab's name back, because Unity gives copies a "(Clone)" suffix.
          // canGet is set so the pickup goes through.
          GameObject Spawn_Weapon_DonaldDistraction = Instantiate(PFB_Weapon_DonaldDistraction) as GameObject;
          Spawn_Weapon_DonaldDistraction.name = PFB_Weapon_DonaldDistraction.name;
          Item Spawn_Weapon_DonaldDistraction_Item = (Item) Spawn_Weapon_DonaldDistraction.GetComponent(typeof(Item));
          Spawn_Weapon_DonaldDistraction_Item.stack = distraction7Number;
          inventoryWeaponsNumber.SetDistraction7Count(distraction7Number);
          Spawn_Weapon_DonaldDistraction_Item.canGet = true;
          Spawn_Weapon_DonaldDistraction_Item.PickUpItem();
        }
      }
    }
    // Each equip block below sets canGet and equipFromSaveGame, picks up the item, waits a quarter
    // second, then calls UseItem on every listed item whose ID_Weapon matches the equipped ID.
    if (equippedFireWeaponID != 0) {
      if (equippedFireWeaponID == 1) {
        // Only the gun is held back until the shop tutorial has ended; the shotgun and the other
        // equipped items are restored either way.
        if (_shopTutorialEnded) {
          PFB_Weapon_Gun9mm_Item.canGet = true;
          PFB_Weapon_Gun9mm_Item.equipFromSaveGame = true;
          PFB_Weapon_Gun9mm_Item.PickUpItem();
          yield return new WaitForSeconds(0.25f);
          // The list is scanned only after the wait, so it reflects UpdatedList as it stands a
          // quarter second after the pickup; if two entries match, UseItem runs on each of them.
          for (int i = 0; i < inventoryDisplay.UpdatedList.Length; i++) {
            Item listedItem = (Item) inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item));
            if (listedItem.ID_Weapon == equippedFireWeaponID) character.UseItem(listedItem, 0, true);
          }
        }
      } else if (equippedFireWeaponID == 2) {
        PFB_Weapon_Shotgun_Item.canGet = true;
        PFB_Weapon_Shotgun_Item.equipFromSaveGame = true;
        PFB_Weapon_Shotgun_Item.PickUpItem();
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < inventoryDisplay.UpdatedList.Length; i++) {
          Item listedItem = (Item) inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item));
          if (listedItem.ID_Weapon == equippedFireWeaponID) character.UseItem(listedItem, 0, true);
        }
      }
    }
    // The melee branches repeat the same pickup, wait and scan pattern for IDs 6, 3, 5 and 4. Any
    // other nonzero ID does nothing.
    if (equippedMeleeID != 0) {
      if (equippedMeleeID == 6) {
        PFB_Weapon_FireAxe_Item.canGet = true;
        PFB_Weapon_FireAxe_Item.equipFromSaveGame = true;
        PFB_Weapon_FireAxe_Item.PickUpItem();
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < inventoryDisplay.UpdatedList.Length; i++) {
          Item listedItem = (Item) inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item));
          if (listedItem.ID_Weapon == equippedMeleeID) character.UseItem(listedItem, 0, true);
        }
      } else if (equippedMeleeID == 3) {
        PFB_Weapon_Brick_Item.canGet = true;
        PFB_Weapon_Brick_Item.equipFromSaveGame = true;
        PFB_Weapon_Brick_Item.PickUpItem();
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < inventoryDisplay.UpdatedList.Length; i++) {
          Item listedItem = (Item) inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item));
          if (listedItem.ID_Weapon == equippedMeleeID) character.UseItem(listedItem, 0, true);
        }
      } else if (equippedMeleeID == 5) {
        PFB_Weapon_Pipe_Item.canGet = true;
        PFB_Weapon_Pipe_Item.equipFromSaveGame = true;
        PFB_Weapon_Pipe_Item.PickUpItem();
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < inventoryDisplay.UpdatedList.Length; i++) {
          Item listedItem = (Item) inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item));
          if (listedItem.ID_Weapon == equippedMeleeID) character.UseItem(listedItem, 0, true);
        }
      } else if (equippedMeleeID == 4) {
        PFB_Weapon_Plank_Item.canGet = true;
        PFB_Weapon_Plank_Item.equipFromSaveGame = true;
        PFB_Weapon_Plank_Item.PickUpItem();
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < inventoryDisplay.UpdatedList.Length; i++) {
          Item listedItem = (Item) inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item));
          if (listedItem.ID_Weapon == equippedMeleeID) character.UseItem(listedItem, 0, true);
        }
      }
    }
    // Like the loop's distraction branch, this spawns a renamed copy with the saved stack. Here
    // equipFromSaveGame is also set, and the copy is equipped after the wait.
    if (equippedDistractionID != 0) {
      if (equippedDistractionID == 7) {
        GameObject Spawn_Weapon_DonaldDistraction = Instantiate(PFB_Weapon_DonaldDistraction) as GameObject;
        Spawn_Weapon_DonaldDistraction.name = PFB_Weapon_DonaldDistraction.name;
        Item Spawn_Weapon_DonaldDistraction_Item = (Item) Spawn_Weapon_DonaldDistraction.GetComponent(typeof(Item));
        Spawn_Weapon_DonaldDistraction_Item.stack = distraction7Number;
        inventoryWeaponsNumber.SetDistraction7Count(distraction7Number);
        Spawn_Weapon_DonaldDistraction_Item.canGet = true;
        Spawn_Weapon_DonaldDistraction_Item.equipFromSaveGame = true;
        Spawn_Weapon_DonaldDistraction_Item.PickUpItem();
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < inventoryDisplay.UpdatedList.Length; i++) {
          Item listedItem = (Item) inventoryDisplay.UpdatedList[i].GetComponent(typeof(Item));
          if (listedItem.ID_Weapon == equippedDistractionID) character.UseItem(listedItem, 0, true);
        }
      }
    }
    // This is only reached once every equip wait has finished, so the start button is told about
    // it last. SendMessage without options requires a receiver on that object.
    startButton_GO.SendMessage("WeaponLoadCompleted");
    yield return null;
  }

  public virtual void PickWeaponGun(GameObject _pfbSource) {
    // Each PickWeapon method copies the given prefab at the prefab's own position and rotation,
    // keeps its name, and picks up the copy's Item. The other PickWeapon methods below do exactly
    // the same.
    GameObject Spawn_GameObject = Instantiate(_pfbSource, _pfbSource.transform.position, _pfbSource.transform.rotation) as GameObject;
    Spawn_GameObject.name = _pfbSource.name;
    Item Spawn_GameObject_Item = (Item) Spawn_GameObject.GetComponent("Item");
    Spawn_GameObject_Item.PickUpItem();
  }

  public virtual void PickWeaponShotgun(GameObject _pfbSource) {
    GameObject Spawn_GameObject = Instantiate(_pfbSource, _pfbSource.transform.position, _pfbSource.transform.rotation) as GameObject;
    Spawn_GameObject.name = _pfbSource.name;
    Item Spawn_GameObject_Item = (Item) Spawn_GameObject.GetComponent("Item");
    Spawn_GameObject_Item.PickUpItem();
  }

  public virtual void PickWeaponBrick(GameObject _pfbSource) {
    GameObject Spawn_GameObject = Instantiate(_pfbSource, _pfbSource.transform.position, _pfbSource.transform.rotation) as GameObject;
    Spawn_GameObject.name = _pfbSource.name;
    Item Spawn_GameObject_Item = (Item) Spawn_GameObject.GetComponent("Item");
    Spawn_GameObject_Item.PickUpItem();
  }

  public virtual void PickWeaponPlank(GameObject _pfbSource) {
    GameObject Spawn_GameObject = Instantiate(_pfbSource, _pfbSource.transform.position, _pfbSource.transform.rotation) as GameObject;
    Spawn_GameObject.name = _pfbSource.name;
    Item Spawn_GameObject_Item = (Item) Spawn_GameObject.GetComponent("Item");
    Spawn_GameObject_Item.PickUpItem();
  }

  public virtual void PickWeaponPipe(GameObject _pfbSource) {
    GameObject Spawn_GameObject = Instantiate(_pfbSource, _pfbSource.transform.position, _pfbSource.transform.rotation) as GameObject;
    Spawn_GameObject.name = _pfbSource.name;
    Item Spawn_GameObject_Item = (Item) Spawn_GameObject.GetComponent("Item");
    Spawn_GameObject_Item.PickUpItem();
  }

  public virtual void PickWeaponFireAxe(GameObject _pfbSource) {
    GameObject Spawn_GameObject = Instantiate(_pfbSource, _pfbSource.transform.position, _pfbSource.transform.rotation) as GameObject;
    Spawn_GameObject.name = _pfbSource.name;
    Item Spawn_GameObject_Item = (Item) Spawn_GameObject.GetComponent("Item");
    Spawn_GameObject_Item.PickUpItem();
  }

  public virtual void PickWeaponExplosiveDistraction(GameObject _pfbSource) {
    GameObject Spawn_GameObject = Instantiate(_pfbSource, _pfbSource.transform.position, _pfbSource.transform.rotation) as GameObject;
    Spawn_GameObject.name = _pfbSource.name;
    Item Spawn_GameObject_Item = (Item) Spawn_GameObject.GetComponent("Item");
    // The only PickWeapon method that changes the copy: its stack and the equipment check's
    // distraction count are both set from distraction7Number before the pickup.
    Spawn_GameObject_Item.stack = distraction7Number;
    inventoryWeaponsNumber.SetDistraction7Count(distraction7Number);
    Spawn_GameObject_Item.PickUpItem();
  }

  public virtual void AddOneGunClip() {
    // The count is raised even when no listener exists. The Unity object test makes the forward
    // happen only when a listener is stored and has not been destroyed.
    actualGunClips++;
    if (ammoButtonListener) {
      UpdateGunClipPicked(ammoButtonListener);
    }
  }

  public virtual void AddOneShotgunClip() {
    // Same as AddOneGunClip, but for the shotgun clip count and its listener message.
    actualShotgunClips++;
    if (ammoButtonListener) {
      UpdateShotgunClipPicked(ammoButtonListener);
    }
  }

  public virtual void UpdateGunClipPicked(GameObject _caller) {
    // Sends the listener a message with the same name as the method above. A receiver is optional,
    // so a listener without it gets no error.
    _caller.SendMessage("AddOneGunClip", SendMessageOptions.DontRequireReceiver);
  }

  public virtual void UpdateShotgunClipPicked(GameObject _caller) {
    _caller.SendMessage("AddOneShotgunClip", SendMessageOptions.DontRequireReceiver);
  }

  public virtual void GetFireWeaponsAmmoInfo(GameObject _caller) {
    // Stores the caller so later clip additions are forwarded to it. The reply array holds, in
    // order, gun bullets left, gun total bullets, shotgun bullets left and shotgun total bullets.
    ammoButtonListener = _caller;
    int[] _weaponAmmoInfo = new int[]{
      gunBulletsLeft,
      gunTotalBullets,
      shotgunBulletsLeft,
      shotgunTotalBullets,
    };
    _caller.SendMessage("Callback_RetrieveFireWeaponsAmmoInfo", _weaponAmmoInfo, SendMessageOptions.DontRequireReceiver);
  }
}
