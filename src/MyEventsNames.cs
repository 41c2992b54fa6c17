/// <summary>
/// The names of the events that InAppPurchaseManager triggers.
/// </summary>
public static class MyEventsNames
{
    /// <summary>
    /// Program subscribes a printing listener to every public field of this class through
    /// reflection, so each constant here, and any one added, is echoed when triggered.
    /// </summary>
    public const string PURCHASE_LOADED = "PURCHASE_LOADED";
    public const string PURCHASE_COMPLETE_ZONE1 = "PURCHASE_COMPLETE_ZONE1";
    public const string PURCHASE_COMPLETE_ENEMIE1 = "PURCHASE_COMPLETE_ENEMIE1";
    public const string PURCHASE_COMPLETE_ENEMIE2 = "PURCHASE_COMPLETE_ENEMIE2";
    public const string PURCHASE_COMPLETE_ENEMIE3 = "PURCHASE_COMPLETE_ENEMIE3";
    public const string PURCHASE_COMPLETE_ENEMIE4 = "PURCHASE_COMPLETE_ENEMIE4";
    public const string PURCHASE_COMPLETE_ENEMIE5 = "PURCHASE_COMPLETE_ENEMIE5";
}
