/*
 * Callback signature for a received invitation, including whether it should be auto-accepted.
 */
namespace GooglePlayGames.BasicApi {

public delegate void InvitationReceivedDelegate(Multiplayer.Invitation invitation, bool shouldAutoAccept);
}
