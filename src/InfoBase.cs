/// <summary>
/// Base of the rows read from the csv tables (ItemInfo, BaseCfg).
/// </summary>
public class InfoBase
{
}
