/*
 * Keeps in-memory lists of users and roles loaded from the database and writes user additions and
 * deletions through to it. Initialize must be called before lookups, since the lists start empty;
 * it clears both lists and rebuilds them, copying each role's and each user's permission rows into
 * Permission objects. AddUser and DeleteUser each open their own context and transaction scope,
 * change the database first and update the list only after SaveChanges succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;

namespace Skeleton.Service.User
{
    public sealed class UserManager
    {
        private List<User> users;
        public List<User> Users { get { return users; } private set { users = value; } }

        private List<Role> roles;
        public List<Role> Roles { get { return roles; } private set { roles = value; } }

        public UserManager()
        {
            Roles = new List<Role>();
            Users = new List<User>();
        }

        public void Initialize()
        {
            LoadFromDatastore();
        }

        private void LoadFromDatastore()
        {
            using (Data.SkeletonEntities skeletonEntities = new Data.SkeletonEntities())
            using (TransactionScope transaction = new TransactionScope())
            {
                // The lists are cleared before the queries run, so a failed load leaves them empty
                // or partly filled, and the transaction scope is disposed without Complete.
                Roles.Clear();
                Users.Clear();

                var roles = from r in skeletonEntities.Roles
                            select r;

                foreach (Data.Role role in roles.ToList())
                {
                    Role newRole = new Role(role.RoleID) { Name = role.Name };

                    // Read after the query without an include, so these rows come through the
                    // context's lazy loading.
                    foreach (Data.RolePermission rolePermission in role.Permissions)
                    {
                        newRole.Permissions.Add(new Permission()
                        {
                            PermissionID = rolePermission.PermissionID,
                            Allow = rolePermission.Allow,
                            Deny = rolePermission.Deny
                        });
                    }

                    Roles.Add(newRole);
                }

                var users = from u in skeletonEntities.Users
                            select u;

                foreach (Data.User user in users.ToList())
                {
                    // Users get only their own UserPermission rows; role permissions stay on the
                    // Role objects and are not merged into the user here.
                    User newUser = new User(user.UserID, user.Password)
                    {
                        UserName = user.UserName,
                        FirstName = user.FirstName,
                        LastName = user.LastName,
                        TitleBefore = user.TitleBefore,
                        TitleAfter = user.TitleAfter,
                        Salutation = user.Salutation
                    };

                    foreach (Data.UserPermission userPermission in user.Permissions)
                    {
                        newUser.Permissions.Add(new Permission()
                        {
                            PermissionID = userPermission.PermissionID,
                            Allow = userPermission.Allow,
                            Deny = userPermission.Deny
                        });
                    }

                    Users.Add(newUser);
                }

                transaction.Complete();
            }
        }

        /// <summary>
        /// SingleOrDefault gives null for no match and throws InvalidOperationException if the list
        /// holds two users with the same value.
        /// </summary>
        public User GetUser(string userName)
        {
            return Users.SingleOrDefault(u => u.UserName == userName);
        }

        public User GetUser(Guid userID)
        {
            return Users.SingleOrDefault(u => u.UserID == userID);
        }

        public void AddUser(User user)
        {
            using (Data.SkeletonEntities skeletonEntities = new Data.SkeletonEntities())
            using (TransactionScope transaction = new TransactionScope())
            {
                // Only the user's own fields are written; its Permissions list is not stored by
                // this method.
                skeletonEntities.Users.AddObject(new Data.User()
                {
                    UserID = user.UserID,
                    Password = user.Password,
                    UserName = user.UserName,
                    FirstName = user.FirstName,
                    LastName = user.LastName,
                    TitleBefore = user.TitleBefore,
                    TitleAfter = user.TitleAfter,
                    Salutation = user.Salutation
                });
                skeletonEntities.SaveChanges();
                Users.Add(user);
                transaction.Complete();
            }
        }

        public void DeleteUser(string userName)
        {
            using (Data.SkeletonEntities skeletonEntities = new Data.SkeletonEntities())
            using (TransactionScope transaction = new TransactionScope())
            {
                // An unknown name makes GetUser return null, so reading user.UserID throws before
                // anything is deleted; a user missing from the database makes First throw.
                User user = GetUser(userName);

                skeletonEntities.Users.DeleteObject(skeletonEntities.Users.First<Data.User>(u => u.UserID == user.UserID));
                skeletonEntities.SaveChanges();
                Users.Remove(user);
                transaction.Complete();
            }
        }
    }
}
