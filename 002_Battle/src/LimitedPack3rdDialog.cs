/// <summary>
/// The starter pack offer in its multi-lantern (blue) look.
/// </summary>
public class LimitedPack3rdDialog : LimitedPackDialog
{
}
