/*
 * Keeps the in-memory list of sessions. The list is built lazily on first access and seeded with a
 * session for the user returned under Guid.Empty, a session whose own ID is also Guid.Empty.
 * Lookup, creation, cancellation and node execution all go through the Sessions property, so the
 * seeding always happens first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Skeleton.Service.User;

namespace Skeleton.Service.Session
{
    public sealed class SessionManager
    {
        private List<Session> sessions;

        public SessionManager() 
        {

        }

        public void Initialize()
        {
        }

        public List<Session> Sessions
        {
            get
            {
                if (sessions == null)
                {
                    sessions = new List<Session>();
                    User.User user = SkeletonService.SingletonInstance.UserManager.GetUser(Guid.Empty);

                    if (user != null)
                    {
                        sessions.Add(new Session(user, Guid.Empty));
                    }
                }
                
                return sessions;
            }
        }

        public Session GetSession(Guid sessionId)
        {
            // SingleOrDefault returns null when no session matches and throws if two sessions
            // share the same ID.
            return Sessions.SingleOrDefault(s => s.SessionID == sessionId);
        }

        public Session CreateSession(Skeleton.Service.User.User user)
        {
            Session session = new Session(user);
            Sessions.Add(session);
            return session;
        }

        public string ExecuteNode(Guid session, string path, string data)
        {
            Session s = GetSession(session);

            if (s == null)
            {
                throw new SkeletonException("Neplatné sezení!\nPrověď znovu přihlášení do systému.", EventSeverity.Error);
            }
            else
            {
                // The result of GetNode is used directly, so what happens for an unknown path
                // depends on the node manager.
                return SkeletonService.SingletonInstance.NodeManager.GetNode(path).Execute(s.User, data);
            }
        }

        internal Session CancelSession(Guid sessionID)
        {
            Session session = GetSession(sessionID);
            if (session != null)
            {
                Sessions.Remove(session);
            }

            // Returns the removed session, or null when no session matched.
            return session;
        }
    }
}
