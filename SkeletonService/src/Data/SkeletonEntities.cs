/*
 * Entity Framework object context for the service's database, exposing five entity sets (event
 * logs, roles, users, user permissions, role permissions) as cached ObjectSet properties, plus one
 * AddTo method per set. Every constructor passes the same container name and turns on lazy
 * loading. In the code shown, the event log writer and the user manager each create a short-lived
 * context in a using block, query or add objects, and call SaveChanges before disposing it.
 */
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Core.EntityClient;

namespace Skeleton.Service.Data
{
    public partial class SkeletonEntities : ObjectContext
    {
        /// <summary>
        /// Looks up the connection string entry named SkeletonEntities in the application
        /// configuration; the second argument is the entity container name in which the set names
        /// below are resolved.
        /// </summary>
        public SkeletonEntities()
            : base("name=SkeletonEntities", "SkeletonEntities")
        {
            // UserManager reads role.Permissions and user.Permissions after its queries without an
            // explicit include, so those collections depend on this being true.
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public SkeletonEntities(string connectionString)
            : base(connectionString, "SkeletonEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        public SkeletonEntities(EntityConnection connection)
            : base(connection, "SkeletonEntities")
        {
            this.ContextOptions.LazyLoadingEnabled = true;
        }
    
        /// <summary>
        /// Each set field starts null and is created on first read of its property, then reused for
        /// the life of the context; the string passed must match the entity set name in the model.
        /// </summary>
        private ObjectSet<EventLog> _EventLogs;
        public ObjectSet<EventLog> EventLogs
        {
            get
            {
                if ((_EventLogs == null))
                {
                    _EventLogs = base.CreateObjectSet<EventLog>("EventLogs");
                }
                return _EventLogs;
            }
        }
    
        private ObjectSet<Role> _Roles;
        public ObjectSet<Role> Roles
        {
            get
            {
                if ((_Roles == null))
                {
                    _Roles = base.CreateObjectSet<Role>("Roles");
                }
                return _Roles;
            }
        }
    
        private ObjectSet<User> _Users;
        public ObjectSet<User> Users
        {
            get
            {
                if ((_Users == null))
                {
                    _Users = base.CreateObjectSet<User>("Users");
                }
                return _Users;
            }
        }
    
        private ObjectSet<UserPermission> _UserPermissions;
        public ObjectSet<UserPermission> UserPermissions
        {
            get
            {
                if ((_UserPermissions == null))
                {
                    _UserPermissions = base.CreateObjectSet<UserPermission>("UserPermissions");
                }
                return _UserPermissions;
            }
        }
    
        private ObjectSet<RolePermission> _RolePermissions;
        public ObjectSet<RolePermission> RolePermissions
        {
            get
            {
                if ((_RolePermissions == null))
                {
                    _RolePermissions = base.CreateObjectSet<RolePermission>("RolePermissions");
                }
                return _RolePermissions;
            }
        }
        /// <summary>
        /// The AddTo methods only attach the object as added under the named set; nothing reaches
        /// the database until SaveChanges is called on this context.
        /// </summary>
        public void AddToEventLogs(EventLog eventLog)
        {
            base.AddObject("EventLogs", eventLog);
        }
    
        public void AddToRoles(Role role)
        {
            base.AddObject("Roles", role);
        }
    
        public void AddToUsers(User user)
        {
            base.AddObject("Users", user);
        }
    
        public void AddToUserPermissions(UserPermission userPermission)
        {
            base.AddObject("UserPermissions", userPermission);
        }
    
        public void AddToRolePermissions(RolePermission rolePermission)
        {
            base.AddObject("RolePermissions", rolePermission);
        }
    }
}
