/*
 * Maps the SkeletonModel Role entity: its key, name and description, plus two navigation
 * collections that are resolved through Entity Framework's relationship manager rather than stored
 * in fields. The scalar setters follow the same pattern as the other entities. Key changes are
 * reported only when the Guid differs, and Name and Description pass through SetValidValue with
 * null disallowed, so neither may be set to null. The User collection follows the UserRole
 * association, and Permissions follows RoleRolePermission to RolePermission entities. DataContract
 * with IsReference keeps an entity that is reached along several navigation paths as a single
 * instance when serialized.
 */
#pragma warning disable 1591

namespace Skeleton.Service.Data
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SkeletonModel", Name="Role")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class Role : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new Role object.
        /// </summary>
        /// <param name="roleID">Initial value of the RoleID property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="description">Initial value of the Description property.</param>
        public static Role CreateRole(global::System.Guid roleID, global::System.String name, global::System.String description)
        {
            // Name and Description are non-nullable, so passing null for either makes its setter
            // throw inside this method, and no partly built Role is returned.
            Role role = new Role();
            role.RoleID = roleID;
            role.Name = name;
            role.Description = description;
            return role;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid RoleID
        {
            get
            {
                return _RoleID;
            }
            set
            {
                // The inequality guard means that reassigning the current key raises no change
                // notification.
                if (_RoleID != value)
                {
                    ReportPropertyChanging("RoleID");
                    _RoleID = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RoleID");
                }
            }
        }
        private global::System.Guid _RoleID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                // The false argument forbids null here; the Description setter below enforces the
                // same rule.
                _Name = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }
        private global::System.String _Name;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Description");
            }
        }
        private global::System.String _Description;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SkeletonModel", "UserRole", "User")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<User> User
        {
            // Each read asks the relationship manager for the related collection under the
            // SkeletonModel.UserRole association, with target end User. The property itself keeps
            // no backing field.
            get { return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<User>("SkeletonModel.UserRole", "User"); }
            // A null assignment is silently ignored. A non-null collection is passed to
            // InitializeRelatedCollection, which attaches it as this role's end of the
            // association, and this is the path a deserializer takes when it sets the data member.
            set { if ((value != null)) { ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<User>("SkeletonModel.UserRole", "User", value); } }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SkeletonModel", "RoleRolePermission", "RolePermission")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<RolePermission> Permissions
        {
            // The property is named Permissions, but the association end is named RolePermission.
            // Code that looks up this relationship by name must therefore use RoleRolePermission
            // and RolePermission, not the property name.
            get { return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<RolePermission>("SkeletonModel.RoleRolePermission", "RolePermission"); }
            set { if ((value != null)) { ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<RolePermission>("SkeletonModel.RoleRolePermission", "RolePermission", value); } }
        }

        #endregion

    }

    #endregion
    
}
#pragma warning restore 1591
