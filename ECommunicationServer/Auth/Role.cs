/*
 * Roles passed to HasAuthorization; direct clients get true for every role.
 */
namespace ECommunicationServer.Auth
{
	public enum Role
	{
		User,
		Admin
	}
}
