/*
 * Describes one cosmetic as a Godot resource, holding its slot, mesh, textures, unlock requirement
 * and visibility flags. GetDisplayName fills a {0} placeholder in the translated name with an id
 * taken from PersistentId or ForceDisplayId. IsVisible decides whether the cosmetic is listed by
 * checking the disabled flag, the supporter pack, unlock state and creator codes. It calls
 * IsLocallyUnlocked, which reads the current savegame for vending machine cosmetics and otherwise
 * asks the local player's stats. GetTextures is virtual and passes the four textures to a
 * callback.
 */
using Godot;
using System;
using System.Linq;

[GlobalClass, Tool]
public partial class CosmeticConfig : Resource, IPersistentId
{
    [Export] public int ForceDisplayId = -1;
    [Export] public string PersistentId { get; set; }
    [Export] public bool Disabled;
    [Export] public CosmeticSlotType SlotType;
    [Export] public StatsConfig Requirement;
    [Export] public bool IsDefault;

    [Export] public bool HasMesh = true;
    [Export] public PackedScene MeshScene;

    [Export] public Texture2D Texture;
    [Export] public Texture2D Icon;
    [Export] public Texture2D Mask;
    [Export] public Texture2D Emission;
    [Export] public Texture2D Normal;

    [Export] public string Name;
    [Export] public bool LockedInDemo = true;
    [Export] public bool HideInNonDemoIfNotUnlocked;
    [Export] public string CreatorCode = "";
    [Export] public bool IsSupporterPack;
    [Export] public bool IsSpecialCosmetic;
    [Export] public Texture2D SpecialCosmeticIcon;
    [Export] public bool IsVendingMachineCosmetic;

    public virtual void GetTextures(IEntity entity, System.Action<Texture2D, Texture2D, Texture2D, Texture2D> callback)
    {
        callback(Texture, Mask, Emission, Normal);
    }

    public string GetDisplayName()
    {
        try
        {
            // if we find a {0} in the display name then replace it with persistent id without first 2 characters
            if (Name.Contains("{0}"))
            {
                // Drops the first two characters, so a PersistentId of "ab17" gives "17"; a
                // ForceDisplayId other than -1 replaces that value.
                var id = PersistentId.Right(PersistentId.Length - 2);
                if (ForceDisplayId != -1)
                {
                    id = ForceDisplayId.ToString();
                }

                // Only this branch translates Name; the plain return below gives Name
                // untranslated.
                return string.Format(TranslationServer.Translate(Name), id);
            }

            return Name;
        }
        catch
        {
            // Any exception falls back to the raw, untranslated Name.
            return Name;
        }
    }

    public bool IsVisible()
    {
        // Checks run in order and the first failing one hides the cosmetic; a creator-code
        // cosmetic also needs its code in the current savegame.
        if (Disabled) return false;
        else if (IsSupporterPack && !DlcHelper.IsSupporterPackInstalled()) return false;
        else if (HideInNonDemoIfNotUnlocked && !IsLocallyUnlocked()) return false;
        else if (!CreatorCode.IsNullOrEmpty() && !SavegameManager.CurrentSavegame.UnlockedCreatorCodes.Contains(CreatorCode)) return false;

        return true;
    }

    public bool IsLocallyUnlocked()
    {
        try
        {
            // vending machine cosmetics are not having a requirement, but rather being unlocked by vending machine tokens
            if (IsVendingMachineCosmetic)
            {
                return SavegameManager.CurrentSavegame.UnlockedVendingMachineCosmetics.Contains(PersistentId);
            }

            // do this last since it's probably still expensive
            if (Requirement == null) return true;
            // Without a valid local player the requirement cannot be checked, so the cosmetic
            // counts as locked.
            if (Player.LocalPlayer.IsValid())
            {
                return Player.LocalPlayer.StatsRuntimeComponent.IsUnlocked(Requirement);
            }

            return false;
        }
        catch { return false; }
    }
}
