/*
 * Value record of an unlock with remaining, total and unlocked cosmetic counts for a machine.
 */
#nullable enable
#pragma warning disable 0219, 0105, 8625, 8618, 8601, 8600, 8602, 8604, 8073, 8767, 8625, 8765, 8765, 8766, 8769, 8794

public record struct AnalyticsVendingMachineUnlock(
    string UnlockId,
    int UnlocksLeft,
    int TotalCosmeticsInMachine,
    int TotalUnlockedCosmetics
);
