/*
 * Binds a user to a session id, which is either a freshly generated Guid or one supplied to
 * restore a known session.
 */
using System;

namespace Skeleton.Service.Session
{
	public sealed class Session
	{
		public Session(User.User user)
		{
			User = user;
			SessionID = Guid.NewGuid();
		}

		public Session(User.User user, Guid sessionID)
		{
			User = user;
			SessionID = sessionID;
		}

		public Guid SessionID { get; private set; }
		public User.User User { get; private set; }
	}
}
