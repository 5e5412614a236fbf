/// <summary>
/// The starter pack offer in its second (yellow) look.
/// </summary>
public class LimitedPackTownDialog : LimitedPackDialog
{
}
