/// <summary>
/// Master data parameter keys; DINO_KIND_MEAT is the only one.
/// </summary>
public enum EnumMasterDataParam
{
	DINO_KIND_MEAT,
}
