/// <summary>
/// The starter pack offer in its third (green) look.
/// </summary>
public class LimitedPack2ndDialog : LimitedPackDialog
{
}
