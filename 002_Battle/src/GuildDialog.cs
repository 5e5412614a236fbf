using UnityEngine;

/// <summary>
/// The layer of the guild room that holds the room's dialogs.
/// </summary>
public class GuildDialog : MonoBehaviour
{
	static GuildDialog _guildDialog;

	public static GuildDialog GetGuildDialog()
	{
		return _guildDialog;
	}

	void Awake()
	{
		_guildDialog = this;
	}
}
