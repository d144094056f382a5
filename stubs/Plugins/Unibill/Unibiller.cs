// Stand-in for Unibill, the in-app purchase plugin (Unibiller, PurchasableItem, UnibillState), as
// DemoScreen.cs uses it to sell the unlock of the full game. There is no store and no payment: the
// biller is ready, its one item is the unlock, and nothing is paid. A purchase can only be recorded
// by a test (RecordPurchaseForTest, internal, visible to the Tests assembly alone).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

/// <summary>State of the biller given to onBillerReady.</summary>
public enum UnibillState
{
    SUCCESS,
    CRITICAL_ERROR
}

/// <summary>An item the store sells.</summary>
public class PurchasableItem
{
    internal PurchasableItem(string id, string name)
    {
        Id = id;
        this.name = name;
    }

    public string Id { get; private set; }

    public string name { get; private set; }
}

public static class Unibiller
{
    private static readonly PurchasableItem[] items = { new PurchasableItem("unlock_full_game", "Unlock the full game") };
    private static readonly Dictionary<string, int> purchases = new Dictionary<string, int>();

    public static event Action<UnibillState> onBillerReady;
    public static event Action<bool> onTransactionsRestored;
    // Never raised: there is no store dialog here that a player could cancel.
#pragma warning disable 0067
    public static event Action<PurchasableItem> onPurchaseCancelled;
#pragma warning restore 0067
    public static event Action<PurchasableItem> onPurchaseFailed;
    public static event Action<PurchasableItem> onPurchaseComplete;

    /// <summary>The items on sale: the unlock of the full game.</summary>
    public static PurchasableItem[] AllPurchasableItems
    {
        get { return items; }
    }

    /// <summary>Raises onBillerReady: the biller is ready.</summary>
    public static void Initialise()
    {
        if (onBillerReady != null)
        {
            onBillerReady(UnibillState.SUCCESS);
        }
    }

    /// <summary>
    /// Nothing can be paid here: an item not yet purchased fails (onPurchaseFailed). An item already
    /// purchased is owned, and the store completes it again (onPurchaseComplete) without a new purchase.
    /// </summary>
    public static void initiatePurchase(PurchasableItem purchasable)
    {
        if (GetPurchaseCount(purchasable) > 0)
        {
            if (onPurchaseComplete != null)
            {
                onPurchaseComplete(purchasable);
            }
        }
        else if (onPurchaseFailed != null)
        {
            onPurchaseFailed(purchasable);
        }
    }

    /// <summary>Raises onTransactionsRestored(true); the purchases recorded stay as they are.</summary>
    public static void restoreTransactions()
    {
        if (onTransactionsRestored != null)
        {
            onTransactionsRestored(true);
        }
    }

    /// <summary>How many times the item was purchased: 0 unless a test recorded a purchase.</summary>
    public static int GetPurchaseCount(PurchasableItem item)
    {
        int count;
        if (item != null && purchases.TryGetValue(item.Id, out count))
        {
            return count;
        }
        return 0;
    }

    /// <summary>Test only: records one purchase of the item, as if the store had been paid.</summary>
    internal static void RecordPurchaseForTest(PurchasableItem item)
    {
        purchases[item.Id] = GetPurchaseCount(item) + 1;
    }

    /// <summary>Test only: forgets every purchase recorded.</summary>
    internal static void ForgetPurchasesForTest()
    {
        purchases.Clear();
    }
}
