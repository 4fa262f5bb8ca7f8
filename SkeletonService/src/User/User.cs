/*
 * Service-side user model holding profile fields, a hashed password and lazily created Roles and
 * Permissions lists. Its save methods write changes to the matching Data.User row through a fresh
 * SkeletonEntities context per call. Passwords are kept only in the form produced by GetMd5Hash
 * and are checked with VerifyMd5Hash. An empty string passed to Verify is checked against
 * emptyPassword, whose hash the one-argument constructor and ResetPassword store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Skeleton.Extensions;
using System.Transactions;

namespace Skeleton.Service.User
{
    public sealed class User
    {
        /// <summary>
        /// The list is created on first read. Roles has no setter, so callers fill the returned
        /// list in place.
        /// </summary>
        private List<Role> roles;
        public List<Role> Roles
        {
            get
            {
                if (roles == null)
                {
                    roles = new List<Role>();
                }

                return roles;
            }
        }

        private List<Permission> permissions;
        /// <summary>
        /// Permissions can be assigned any list, even null. The next read then replaces null with
        /// an empty list.
        /// </summary>
        public List<Permission> Permissions { get { if (permissions == null) { permissions = new List<Permission>(); } return permissions; } set { permissions = value; } }

        /// <summary>
        /// This value is shared by every user: the one-argument constructor and ResetPassword hash
        /// it, and Verify substitutes it for empty input.
        /// </summary>
        private static string emptyPassword = "DEFAULT_PASSWORD_PLACEHOLDER";


        private Guid userID;
        public Guid UserID { get { return userID; } private set { userID = value; } }

        private string password;
        public string Password { get { return password; } private set { password = value; } }

        private string userName;
        public string UserName { get { return userName; } set { userName = value; } }

        private string firstName;
        public string FirstName { get { return firstName; } set { firstName = value; } }

        private string lastName;
        public string LastName { get { return lastName; } set { lastName = value; } }

        private string titleBefore;
        public string TitleBefore { get { return titleBefore; } set { titleBefore = value; } }

        private string titleAfter;
        public string TitleAfter { get { return titleAfter; } set { titleAfter = value; } }

        private string salutation;
        public string Salutation { get { return salutation; } set { salutation = value; } }

        /// <summary>
        /// The password argument must already be in stored hash form, because Verify checks input
        /// against it through VerifyMd5Hash.
        /// </summary>
        public User(Guid userID, string password)
        {
            UserID = userID;
            Password = password;
        }

        public User(Guid userID)
            : this(userID, emptyPassword.GetMd5Hash())
        {

        }

        public bool Verify(string password)
        {
            // Empty input is replaced by emptyPassword, so an empty string succeeds only on
            // accounts still holding that hash.
            if (password == "")
            {
                return emptyPassword.VerifyMd5Hash(Password);
            }
           
            return password.VerifyMd5Hash( Password);
        }

        public void SetPassword(string password)
        {
            // The in-memory hash is assigned first and then copied to the row found by UserID.
            // First throws InvalidOperationException when no row has that ID.
            using (Data.SkeletonEntities skeletonEntities = new Data.SkeletonEntities())
            using (TransactionScope transaction = new TransactionScope())
            {
                Password = password.GetMd5Hash();

                skeletonEntities.Users.First<Data.User>(u => u.UserID == this.UserID).Password = this.Password;
                skeletonEntities.SaveChanges();

                // Without Complete, the scope rolls the save back when it is disposed.
                transaction.Complete();
            }
        }

        public void ResetPassword()
        {
            SetPassword(emptyPassword);
        }

        /// <summary>
        /// Copies only the profile fields onto the tracked row, since the password and permissions
        /// are saved by their own methods. Like SetPassword, it needs a row with this UserID to
        /// exist.
        /// </summary>
        public void SaveUserToRepository()
        {
            using (Data.SkeletonEntities skeletonEntities = new Data.SkeletonEntities())
            {
                Data.User user = skeletonEntities.Users.First<Data.User>(u => u.UserID == this.UserID);
                user.UserName = this.UserName;
                user.FirstName = this.FirstName;
                user.LastName = this.LastName;
                user.TitleBefore = this.TitleBefore;
                user.TitleAfter = this.TitleAfter;
                user.Salutation = this.Salutation;

                skeletonEntities.SaveChanges();
            }
        }

        public void SavePermissionsToRepository()
        {
            using (Data.SkeletonEntities skeletonEntities = new Data.SkeletonEntities())
            {
                // Each entry is matched to an existing row by PermissionID and updated, or added
                // as a new row. Rows for IDs not in Permissions are left unchanged, and one
                // SaveChanges commits every edit.
                foreach (Permission permission in this.Permissions)
                {
                    Data.User user = skeletonEntities.Users.First<Data.User>(u => u.UserID == this.UserID);
                    Data.UserPermission userPermission = user.Permissions.FirstOrDefault(p => p.PermissionID == permission.PermissionID);

                    if (userPermission == null)
                    {
                        user.Permissions.Add(new Data.UserPermission()
                        {
                            PermissionID = permission.PermissionID,
                            Allow = permission.Allow,
                            Deny = permission.Deny
                        });
                    }
                    else
                    {
                        userPermission.PermissionID = permission.PermissionID;
                        userPermission.Allow = permission.Allow;
                        userPermission.Deny = permission.Deny;
                    }
                }

                skeletonEntities.SaveChanges();
            }
        }
    }
}
