namespace Soomla.Store.Example
{
    /// <summary>
    /// The store's goods. Each item id is also its product id on the market.
    /// </summary>
    public class RockCrawlerGoods
    {
        public static PurchasableVirtualItem ROCKET = new PurchasableVirtualItem ("rocket");
        public static PurchasableVirtualItem ROCKETS_PACK_SMALL = new PurchasableVirtualItem ("rockets_pack_small");
        public static PurchasableVirtualItem ROCKETS_PACK_BIG = new PurchasableVirtualItem ("rockets_pack_big");
        public static PurchasableVirtualItem ROCKET_LAUNCHER_SMALL = new PurchasableVirtualItem ("rocket_launcher_small");
        public static PurchasableVirtualItem ROCKET_LAUNCHER_HEAVY = new PurchasableVirtualItem ("rocket_launcher_heavy");
        public static PurchasableVirtualItem HELI_RESCUE = new PurchasableVirtualItem ("heli_rescue");
    }
}
