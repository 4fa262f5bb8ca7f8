/*
 * Service node methods, each published under a dotted path with NodeMethod, most of them tied to a
 * permission GUID by NodePermission. Methods take shared state from
 * SkeletonService.SingletonInstance: NodeManager for the node tree, UserManager for accounts,
 * SessionManager for sessions and ServiceEventLog for audit entries. The event log query opens its
 * own SkeletonEntities context instead. User-editing methods copy contracts onto Service.User.User
 * objects and persist through that class's repository methods. A null argument throws
 * ArgumentNullException, and most lookup failures come back as a result with Success false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Skeleton.Contracts;
using Skeleton.Service;
using Skeleton.Service.Data;
using Skeleton.Service.Node;
using Skeleton.Service.Session;
using TreeNode = Skeleton.Service.Node.TreeNode;

namespace Skeleton.Interfaces
{
	public class NodeInterface
	{
		#region Root node

		[NodeMethod("Skeleton", Description = "Vrátí text identifikující systém.")]
		[NodePermission("79E0309A-9537-4A9B-8523-3BFC6919F5A5", Name = "Přístup do celého systému Skeleton", Description = "Uděluje oprávnění pro přístup do celého stromu funkcí sytému Skeleton.")]
		public static string Skeleton()
		{
			return "Služba informačního systému Skeleton®";
		}

		[NodePermission("75E9D6F6-94E4-4B77-A4C4-E4C657FACA80")]
		[NodeMethod("Echo", Description = "Vrátí předaný textový parametr jako ozvěnu.")]
		public static string Skeleton_Echo(string echo)
		{
			// Returns the argument unchanged, null included.
			return echo;
		}

		#endregion

		#region Environment

		[NodeMethod("Service.Environment.Paths", Description = "Vrátí seznam cest systému.")]
		public static string[] Service_Environment_Paths()
		{
			// The path list comes straight from NodeManager.GetPaths, and nothing is filtered
			// here.
			return SkeletonService.SingletonInstance.NodeManager.GetPaths();
		}

		[NodeMethod("Service.Environment.Nodes", Description = "Vrátí seznam informací o uzlech systému.")]
		public static List<NodeContract> Service_Environment_Nodes()
		{
			SkeletonService service = SkeletonService.SingletonInstance;

			List<NodeContract> ret = new List<NodeContract>();
			foreach (TreeNodeItem node in service.NodeManager.Nodes)
			{
				// Tree items with no attached node are skipped, so the result can hold fewer
				// entries than the tree has items.
				if (node.Node == null)
					continue;

				// EntryMethod is rendered as the return type, the method name and the parameter
				// type names separated by spaces. For example, a method string Find(int id, string
				// name) becomes "String Find(Int32 String)". Class uses ReflectedType, and Module
				// uses the module's string form.
				ret.Add(new NodeContract
				{
					Path = node.GetPath(),
					Description = node.Node.Description,
					EntryMethod = String.Format("{0} {1}({2})", 
						node.Node.EntryMethod.ReturnType.Name,
						node.Node.EntryMethod.Name,
						String.Join(" ", node.Node.EntryMethod.GetParameters().Select(p => p.ParameterType.Name))
					),
					Class = node.Node.EntryMethod.ReflectedType.FullName,
					Module = node.Node.EntryMethod.Module.ToString()
				});
			}

			return ret;
		}

		#endregion

		#region System log

		[NodeMethod("Service.EventLogs", Description = "Vrátí seznam událostí systému.")]
		[NodePermission("7FAD3519-963B-439C-BBD2-856BB4D5ECF9", Name = "Přístup do seznamu událostí systému", Description = "Oprávnění definuje přístup do seznamu událostí systému.")]
		public static List<EventLogContract> Service_EventLogs(EventLogFilterContract filter)
		{
			// A null filter defaults to today's log.
			if (filter == null)
			{
				filter = new EventLogFilterContract
				{
					Date = DateTime.Today
				};
			}
			// The window runs from Date at midnight up to, but not including, the next midnight. A
			// Date carrying 14:30 still selects that whole calendar day, and an entry stamped
			// exactly at the next midnight belongs to the following day.
			DateTime nextDay = filter.Date.Date.AddDays(1);
			using (SkeletonEntities rep = new SkeletonEntities())
			{
				// Wrapping the query in a new List enumerates it while the context is still open.
				// Returning the bare query would run it after the using block has disposed the
				// context. Results come newest first.
				return new List<EventLogContract>(rep.EventLogs
					.Where(e => e.TimeStamp >= filter.Date.Date && e.TimeStamp < nextDay)
					.OrderByDescending(e => e.TimeStamp)
					.Select(e => new EventLogContract
					{
						EventLogID = e.EventLogID,
						TimeStamp = e.TimeStamp,
						SeverityInt = e.Severity,
						Code = e.Code,
						Source = e.Source,
						Message = e.Message,
						User = e.User,
						Host = e.Host
					})
				);
			}
		}

		#endregion

		#region Login

		[NodeMethod("Service.Login", Description = "Provede přihlášení uživatele.")]
		[NodePermission("B2423DE2-4C53-4877-810D-449579B3E5A9", Name = "Přihlášení uživatele", Description = "Uděluje oprávnění pro přihlášení uživatele do sytému.")]
		public static LoginResult Service_Login(LoginRequisites loginRequisites)
		{
			// A null request throws instead of returning a failure result.
			if (loginRequisites == null)
			{
				throw new ArgumentNullException("loginRequisites"); // Application logic failure
			}

			SkeletonService service = SkeletonService.SingletonInstance;

			// An unknown name and a wrong password produce different warnings and messages. A
			// session is created only after both checks pass.
			var user = service.UserManager.GetUser(loginRequisites.UserName);
			if (user == null)
			{
				// failure no such user
				service.ServiceEventLog.Write(EventSeverity.Warning, String.Format("Neúspěšný pokus o přihlášení uživatele '{0}' - neznámý uživatel", loginRequisites.UserName));
				return new LoginResult() { Success = false, Message = "Neplatný uživatel!" };
			}

			// Verify compares the supplied password with the stored hash. An empty string matches
			// accounts created by Service.Users.Insert or reset by Service.Users.Password.Reset.
			if (!user.Verify(loginRequisites.Password))
			{
				// failure invalid password
				service.ServiceEventLog.Write(EventSeverity.Warning, String.Format("Neúspěšný pokus o přihlášení uživatele '{0}' - neplatné heslo", user.UserName));
				return new LoginResult() { Success = false, Message = "Neplatné heslo!" };
			}

			var session = service.SessionManager.CreateSession(user);

			// success
			service.ServiceEventLog.Write(EventSeverity.Information, String.Format("Přihlášení uživatele '{0}'", user.UserName));
			// The client receives SessionID, which is the value Service.Logout takes.
			return new LoginResult() { Session = session.SessionID, Success = true, Message = "Přihlášení bylo úspěšné" };
		}

		#endregion

		#region Logout

		[NodePermission("7F857EDC-482C-4FC4-B28B-8787A66D6402", Name = "Odhlášení uživatele", Description = "Uděluje oprávnění pro odhlášení uživatele do sytému.")]
		[NodeMethod("Service.Logout", Description = "Provede odhlášení uživatele.")]
		public static SkeletonResult Service_Logout(Guid session)
		{
			SkeletonService service = SkeletonService.SingletonInstance;

			// CancelSession returns the cancelled session, or null when the Guid matches none. The
			// returned session's user is then used for the log entry.
			var sess = service.SessionManager.CancelSession(session);
			if (sess != null) // successful logout
			{
				service.ServiceEventLog.Write(EventSeverity.Information, String.Format("Úspěšné odhlášení uživatele '{0}'", sess.User.UserName));
				return new SkeletonResult() { Success = true, Message = "Odhlášení bylo úspěšné" };
			}

			// failed session cancellation - report error
			service.ServiceEventLog.Write(EventSeverity.Warning, "Neúspěšné odhlášení uživatele - neplatné sezení");
			return new SkeletonResult() { Success = false, Message = "Odhlášení bylo neúspěšné - neplatné sezení" };
		}

		#endregion

		#region User accounts

		[NodePermission("ABC3CE50-930D-41AC-A7FF-F95D320B1D7E", Name = "Přístup do uživatelských účtů", Description = "Oprávnění definuje přístup do správy uživatelských účtů.")]
		[NodeMethod("Service.Users", Description = "Vrátí seznam uživatelských účtů.")]
		public static List<UserAccount> Service_Users()
		{
			SkeletonService service = SkeletonService.SingletonInstance;

			// The projection omits Password, so stored hashes are not returned by this call.
			return service.UserManager.Users.Select(u => new UserAccount 
			{ 
				UserID = u.UserID, UserName = u.UserName, FirstName = u.FirstName, 
				LastName = u.LastName, TitleBefore = u.TitleBefore, 
				TitleAfter = u.TitleAfter, Salutation = u.Salutation 
			}).ToList();
		}

		[NodeMethod("Service.Users.Update", Description = "Aktualizuje uživatelský účet.")]
		[NodePermission("E8695A9B-94B1-4D1B-B6F7-6A24A987DCC2", Name = "Aktualizace uživatelského účtu", Description = "Oprávnění umožňuje provést změnu uživatelského účtu.")]
		public static UpdateUserAccountResult Service_Users_Update(UserAccount userAccount)
		{
			if (userAccount == null)
			{
				throw new ArgumentNullException("userAccount");
			}

			SkeletonService service = SkeletonService.SingletonInstance;

			// Matching is by UserID, so UserName itself can be changed through this call. On
			// failure the submitted account is echoed back unchanged.
			var user = service.UserManager.GetUser(userAccount.UserID);
			if (user == null)
			{
				return new UpdateUserAccountResult { Success = false, Message = "Neplatný uživatel!", UserAccount = userAccount };
			}
			user.UserName = userAccount.UserName;
			user.FirstName = userAccount.FirstName;
			user.LastName = userAccount.LastName;
			user.TitleBefore = userAccount.TitleBefore;
			user.TitleAfter = userAccount.TitleAfter;
			user.Salutation = userAccount.Salutation;

			// Only the profile fields are written. The password and permissions are left untouched
			// by SaveUserToRepository.
			user.SaveUserToRepository();

			return new UpdateUserAccountResult
			{
				Success = true,
				Message = String.Format("Uživatel {0} byl aktualizován", userAccount.UserName),
				UserAccount = userAccount
			};
		}

		[NodeMethod("Service.Users.Insert", Description = "Vloží nový uživatelský účet.")]
		[NodePermission("481203E7-E470-4877-90F6-72514E301EB0", Name = "Přidání nového uživatelského účtu", Description = "Oprávnění umožňuje provést přidání nového uživatelského účtu.")]
		public static UpdateUserAccountResult Service_Users_Insert(UserAccount userAccount)
		{
			if (userAccount == null)
			{
				throw new ArgumentNullException("userAccount");
			}

			SkeletonService service = SkeletonService.SingletonInstance;

			// The one-argument constructor stores the hash of User.emptyPassword, so the new
			// account logs in with an empty password until Service.Users.Password.Update sets one.
			// Success is reported whenever AddUser returns without throwing.
			service.UserManager.AddUser(new Service.User.User(userAccount.UserID)
			{
				UserName = userAccount.UserName,
				FirstName = userAccount.FirstName,
				LastName = userAccount.LastName,
				TitleBefore = userAccount.TitleBefore,
				TitleAfter = userAccount.TitleAfter,
				Salutation = userAccount.Salutation
			});

			return new UpdateUserAccountResult
			{
				Success = true,
				Message = String.Format("Uživatel {0} byl přidán", userAccount.UserName),
				UserAccount = userAccount
			};
		}

		[NodeMethod("Service.Users.Delete", Description = "Odstraní uživatelský účet.")]
		[NodePermission("9E262DCF-79DB-4DCC-84CE-B80D59C690C1", Name = "Odstranění uživatelského účtu", Description = "Oprávnění umožňuje provést odstranění uživatelského účtu.")]
		public static SkeletonResult Service_Users_Delete(string userName)
		{
			if (userName == null)
			{
				throw new ArgumentNullException("userName");
			}

			SkeletonService service = SkeletonService.SingletonInstance;

			// An unknown name yields a failure result and never reaches DeleteUser.
			if (service.UserManager.GetUser(userName) == null)
			{
				return new SkeletonResult() { Success = false, Message = "Neplatný uživatel!" };
			}
			service.UserManager.DeleteUser(userName);

			return new SkeletonResult
			{
				Success = true,
				Message = String.Format("Uživatelský účet byl smazán")
			};
		}

		[NodeMethod("Service.Users.Password.Reset", Description = "Provede reset uživatelského hesla.")]
		[NodePermission("4D00096F-2DB0-44F3-A542-7B103A387E24", Name = "Smazání uživatelského hesla", Description = "Oprávnění umožňuje smazat uživatelské heslo.")]
		public static SkeletonResult Service_Users_Password_Reset(string userName)
		{
			if (userName == null)
			{
				throw new ArgumentNullException("userName");
			}

			SkeletonService service = SkeletonService.SingletonInstance;

			if (service.UserManager.GetUser(userName) == null)
			{
				return new SkeletonResult() { Success = false, Message = "Neplatný uživatel!" };
			}
			// ResetPassword stores the hash of User.emptyPassword and commits it to the database,
			// after which Service.Login accepts an empty password.
			service.UserManager.GetUser(userName).ResetPassword();

			return new SkeletonResult
			{
				Success = true,
				Message = String.Format("Heslo bylo smazáno")
			};
		}

		[NodeMethod("Service.Users.Password.Update", Description = "Provede změnu uživatelského hesla.")]
		[NodePermission("F1B8E471-232B-4238-8201-55FDF4900F70", Name = "Změna uživatelského hesla", Description = "Oprávnění umožňuje provést změnu uživatelského hesla.")]
		public static SkeletonResult Service_Users_Password_Update(UpdatePasswordRequisites requisites)
		{
			if (requisites == null)
			{
				throw new ArgumentNullException("changePasswordRequisites");
			}

			SkeletonService service = SkeletonService.SingletonInstance;

			var user = service.UserManager.GetUser(requisites.UserName);
			if (user == null)
			{
				return new SkeletonResult() { Success = false, Message = "Neplatný uživatel!" };
			}
			// test for valid original password ...
			if (!user.Verify(requisites.OriginalPassword))
			{
				// The original password is checked before the new one, so a wrong original is
				// reported even when the new password would also be rejected.
				return new SkeletonResult() { Success = false, Message = "Neplatné původní heslo!" };
			}
			// test for new password - it must not be blank ...
			if (requisites.NewPassword == "")
			{
				// return failure with appropriate message ...
				return new SkeletonResult() { Success = false, Message = "Neplatné nové heslo!" };
			}

			// change password ...
			user.SetPassword(requisites.NewPassword);

			// Reaching this point means the new password was not exactly the empty string.
			// SetPassword hashes it, updates this User object and commits the row in one
			// transaction.
			return new SkeletonResult() { Success = true, Message = "Heslo bylo změněno" };
		}

		[NodePermission("4DDB8289-79BE-4A55-AF02-A8803F765061", Name = "Přístup do správy oprávnění uživatele", Description = "Oprávnění definuje přístup do správy oprávnění uživatele.")]
		[NodeMethod("Service.Users.Permissions", Description = "Vrátí seznam oprávnění uživatele.")]
		public static UserPermissionsContract Service_Users_Permissions(string userName)
		{
			if (userName == null)
			{
				throw new ArgumentNullException("userName");
			}

			// The contract is built before the user lookup. Unlike the other user methods, an
			// unknown user throws SkeletonException instead of returning a result.
			UserPermissionsContract ret = new UserPermissionsContract
			{
				UserName = userName
			};

			SkeletonService service = SkeletonService.SingletonInstance;

			TreeNode root = service.NodeManager.Nodes;
			Service.User.User user = service.UserManager.GetUser(userName);
			if (user == null)
			{
				throw new SkeletonException("Neplatný uživatel!", EventSeverity.Warning);
			}

			// This is a breadth-first walk of the node tree. Each queue entry pairs a tree item
			// with the list its children's permissions must be added to.
			Queue<KeyValuePair<List<PermissionContract>, TreeNodeItem>> queue = new Queue<KeyValuePair<List<PermissionContract>, TreeNodeItem>>();

			// For a node with a permission, a contract is built with Allow and Deny copied from
			// the user's stored entry, or both false when the user has none. It is added to the
			// target list, and the node's children go into its Successors. A node without a
			// permission adds nothing and passes the same target list on. Example: root R with P1,
			// child A with none, grandchild B with P2 gives Permissions = [P1] and P1.Successors =
			// [P2].
			Action<List<PermissionContract>, TreeNodeItem> action = delegate(List<PermissionContract> to, TreeNodeItem what)
			{
				List<PermissionContract> succs;
				if (what.Node != null && what.Node.Permission != null)
				{
					Service.User.Permission p = user.Permissions.FirstOrDefault(perm => perm.PermissionID == what.Node.Permission.PermissionID);
					PermissionContract pc = new PermissionContract
					{
						PermissionID = what.Node.Permission.PermissionID,
						Name = what.Node.Permission.Name,
						Description = what.Node.Permission.Description,
						Allow = (p != null ? p.Allow : false),
						Deny = (p != null ? p.Deny : false)
					};
					to.Add(pc);
					succs = pc.Successors;
				}
				else 
				{
					succs = to;
				}
				queue.Enqueue(new KeyValuePair<List<PermissionContract>, TreeNodeItem>(succs, what));
			};

			// first apply to root ...
			action(ret.Permissions, root.Root);

			// Each dequeued item's children are handled with that item's target list. The result
			// mirrors the node tree, with permission-less nodes folded into their nearest
			// permissioned ancestor, or into the top list when there is none.
			while (queue.Count > 0)
			{
				var kvp = queue.Dequeue();
				foreach (var n in kvp.Value.Childs)
				{
					action(kvp.Key, n);
				}
			}

			return ret;
		}

		[NodePermission("8D6CD8AE-ABE5-44AF-A89F-C75D1C9D5981", Name = "Změna oprávnění uživatele", Description = "Oprávnění umožňuje provést změnu oprávnění uživatele.")]
		[NodeMethod("Service.Users.Permissions.Update", Description = "Aktualizuje seznam oprávnění uživatele.")]
		public static SkeletonResult Service_Users_Permissions_Update(UserPermissionsContract userPermissions)
		{
			if (userPermissions == null)
			{
				throw new ArgumentNullException("userPermissions");
			}

			SkeletonService service = SkeletonService.SingletonInstance;

			var user = service.UserManager.GetUser(userPermissions.UserName);
			if (user == null)
			{
				return new SkeletonResult() { Success = false, Message = "Neplatný uživatel!" };
			}
			List<Service.User.Permission> permissions = new List<Service.User.Permission>();
			// ToLinearizedPermissionsList flattens the nested contract tree. The hierarchy is
			// dropped, and only ID, Allow and Deny are kept.
			foreach (var pc in userPermissions.ToLinearizedPermissionsList())
			{
				permissions.Add(new Service.User.Permission
				{
					PermissionID = pc.PermissionID,
					Allow = pc.Allow,
					Deny = pc.Deny
				});
			}
			// The in-memory list is replaced wholesale. SavePermissionsToRepository, however, only
			// adds or updates rows for the listed IDs, so stored permissions missing from this
			// list stay in the database.
			user.Permissions = permissions;

			user.SavePermissionsToRepository();

			return new SkeletonResult
			{
				Success = true,
				Message = "Oprávnění bylo změnněno"
			};
		}

		#endregion
	}
}
