/// <summary>
/// The small shop offered on a lock page: a shop type names the pack that opens the content.
/// Tools means the patients (characters) here.
/// </summary>
public class MiniShopController
{
    public enum ShopType
    {
        Levels,
        Tools,
    }

    public static string GetProductId(ShopType type)
    {
        return type == ShopType.Tools ? AppConfigs.Iapid_Tools : AppConfigs.Iapid_Levels;
    }
}
