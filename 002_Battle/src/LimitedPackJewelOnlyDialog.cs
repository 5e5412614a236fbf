/// <summary>
/// The starter pack offer of jewels only (yellow look).
/// </summary>
public class LimitedPackJewelOnlyDialog : LimitedPackDialog
{
}
