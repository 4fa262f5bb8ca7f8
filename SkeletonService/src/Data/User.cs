/*
 * Entity Framework ObjectContext entity for the User type of SkeletonModel. Each scalar property
 * keeps its value in a private backing field. Every assignment is wrapped in
 * ReportPropertyChanging and ReportPropertyChanged so the context's change tracker records the
 * edit, and the value passes through StructuralObject.SetValidValue to enforce the declared
 * nullability. The two navigation properties store nothing themselves. They ask the entity's
 * RelationshipManager for the related collection by the relationship and role names declared in
 * the assembly-level EdmRelationship attributes, so those strings must stay in step with them.
 */
#pragma warning disable 1591

namespace Skeleton.Service.Data
{
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="SkeletonModel", Name="User")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    public class User : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new User object.
        /// </summary>
        /// <param name="userID">Initial value of the UserID property.</param>
        /// <param name="userName">Initial value of the UserName property.</param>
        public static User CreateUser(global::System.Guid userID, global::System.String userName)
        {
            // Only the key and UserName are set here because they are the two properties declared
            // non-nullable. The other strings stay null until assigned.
            User user = new User();
            user.UserID = userID;
            user.UserName = userName;
            return user;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid UserID
        {
            get
            {
                // This is the key property (EntityKeyProperty = true). Code elsewhere in this
                // document finds rows by comparing UserID.
                return _UserID;
            }
            set
            {
                // Unlike the string setters, the key setter skips both notifications and the
                // assignment when the value is unchanged. Reassigning the same Guid therefore
                // reports nothing to the tracker.
                if (_UserID != value)
                {
                    // ReportPropertyChanging has to run before the field changes so the tracker
                    // can see the old value, and ReportPropertyChanged after it. Swapping the
                    // order would report the new value as the original.
                    ReportPropertyChanging("UserID");
                    _UserID = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserID");
                }
            }
        }
        /// <summary>
        /// Writing this field directly would bypass change notification. Within this class it is
        /// only written through the UserID setter.
        /// </summary>
        private global::System.Guid _UserID;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String FirstName
        {
            get
            {
                return _FirstName;
            }
            set
            {
                // There is no equality check here, so every assignment raises both notifications,
                // even one that repeats the current string.
                ReportPropertyChanging("FirstName");
                // The true argument permits null, matching IsNullable = true on the attribute.
                _FirstName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("FirstName");
            }
        }
        private global::System.String _FirstName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String LastName
        {
            get
            {
                return _LastName;
            }
            set
            {
                ReportPropertyChanging("LastName");
                _LastName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("LastName");
            }
        }
        private global::System.String _LastName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Password
        {
            get
            {
                return _Password;
            }
            set
            {
                ReportPropertyChanging("Password");
                // The string is stored exactly as given. The service-side User class in this
                // document writes a value produced by GetMd5Hash here.
                _Password = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Password");
            }
        }
        private global::System.String _Password;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String UserName
        {
            get
            {
                return _UserName;
            }
            set
            {
                ReportPropertyChanging("UserName");
                // Passing false makes SetValidValue throw on null, matching IsNullable = false, so
                // UserName can never hold null once assigned through this setter.
                _UserName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("UserName");
            }
        }
        private global::System.String _UserName;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TitleBefore
        {
            get
            {
                return _TitleBefore;
            }
            set
            {
                ReportPropertyChanging("TitleBefore");
                _TitleBefore = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TitleBefore");
            }
        }
        private global::System.String _TitleBefore;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String TitleAfter
        {
            get
            {
                return _TitleAfter;
            }
            set
            {
                ReportPropertyChanging("TitleAfter");
                _TitleAfter = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("TitleAfter");
            }
        }
        private global::System.String _TitleAfter;
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.String Salutation
        {
            get
            {
                return _Salutation;
            }
            set
            {
                ReportPropertyChanging("Salutation");
                // Every nullable string property here has the same shape. A new scalar column
                // needs the same attribute pair, backing field and notification calls to be
                // tracked and serialized.
                _Salutation = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Salutation");
            }
        }
        private global::System.String _Salutation;

        #endregion
        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SkeletonModel", "UserRole", "Role")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<Role> Role
        {
            // This reads the many-to-many UserRole relationship, targeting its Role end, through
            // the RelationshipManager.
            get { return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Role>("SkeletonModel.UserRole", "Role"); }
            // A null assignment is silently ignored. A non-null collection is handed to
            // InitializeRelatedCollection to become this entity's end of the relationship.
            set { if ((value != null)) { ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Role>("SkeletonModel.UserRole", "Role", value); } }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("SkeletonModel", "UserUserPermission", "UserPermission")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityCollection<UserPermission> Permissions
        {
            // The property is named Permissions, but its relationship is UserUserPermission and
            // its target role is UserPermission. Under the One-to-Many declaration, each
            // permission row belongs to exactly one user.
            get { return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserPermission>("SkeletonModel.UserUserPermission", "UserPermission"); }
            // This uses the same null-ignoring setter as Role, bound to the UserUserPermission
            // relationship.
            set { if ((value != null)) { ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserPermission>("SkeletonModel.UserUserPermission", "UserPermission", value); } }
        }

        #endregion

    }

    #endregion
    
}
#pragma warning restore 1591
