/*
 * Maps the SkeletonModel UserPermission entity: one row linking a permission directly to a user,
 * with separate Allow and Deny flags. The key is composite, made of PermissionID plus UserID, so
 * each pair can appear at most once in the entity set. Both key setters report a change only when
 * the Guid differs, while the flag setters report on every assignment. The factory takes its
 * parameters in the order allow, permissionID, userID, deny, which differs from the property
 * layout, so positional calls must follow that order.
 */
#pragma warning disable 1591

namespace Skeleton.Service.Data
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SkeletonModel", Name="UserPermission")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class UserPermission : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new UserPermission object.
        /// </summary>
        /// <param name="allow">Initial value of the Allow property.</param>
        /// <param name="permissionID">Initial value of the PermissionID property.</param>
        /// <param name="userID">Initial value of the UserID property.</param>
        /// <param name="deny">Initial value of the Deny property.</param>
        public static UserPermission CreateUserPermission(global::System.Boolean allow, global::System.Guid permissionID, global::System.Guid userID, global::System.Boolean deny)
        {
            // All four members are non-nullable value types, so no null check here can throw. A
            // call with default arguments yields two false flags and two Guid.Empty keys.
            UserPermission userPermission = new UserPermission();
            userPermission.Allow = allow;
            userPermission.PermissionID = permissionID;
            userPermission.UserID = userID;
            userPermission.Deny = deny;
            return userPermission;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean Allow
        {
            get
            {
                return _Allow;
            }
            set
            {
                ReportPropertyChanging("Allow");
                // Allow and Deny are stored independently, and this class neither combines them
                // nor stops both from being true or both false.
                _Allow = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Allow");
            }
        }
        private global::System.Boolean _Allow;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid PermissionID
        {
            get
            {
                return _PermissionID;
            }
            set
            {
                // Writing the existing PermissionID again sends no change notification, which
                // matters because it is half of the composite entity key.
                if (_PermissionID != value)
                {
                    ReportPropertyChanging("PermissionID");
                    _PermissionID = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PermissionID");
                }
            }
        }
        private global::System.Guid _PermissionID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid UserID
        {
            get
            {
                return _UserID;
            }
            set
            {
                // UserID is the other half of the key, so it uses the same equality guard before
                // reporting a change.
                if (_UserID != value)
                {
                    ReportPropertyChanging("UserID");
                    _UserID = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserID");
                }
            }
        }
        /// <summary>
        /// Together with _PermissionID, this field forms the identity of the row, so changing
        /// either one makes it a different entity key.
        /// </summary>
        private global::System.Guid _UserID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Boolean Deny
        {
            get
            {
                return _Deny;
            }
            set
            {
                ReportPropertyChanging("Deny");
                _Deny = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Deny");
            }
        }
        private global::System.Boolean _Deny;

        #endregion

    
    }

    #endregion
    
}
#pragma warning restore 1591
