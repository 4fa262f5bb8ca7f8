using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects.DataClasses;
using Skeleton.Service.Data;

[assembly: EdmSchema]
[assembly: EdmRelationship("SkeletonModel", "UserRole", "User", RelationshipMultiplicity.Many, typeof(User), "Role", RelationshipMultiplicity.Many, typeof(Role))]
[assembly: EdmRelationship("SkeletonModel", "UserUserPermission", "User", RelationshipMultiplicity.One, typeof(User), "UserPermission", RelationshipMultiplicity.Many, typeof(UserPermission), true)]
[assembly: EdmRelationship("SkeletonModel", "RoleRolePermission", "Role", RelationshipMultiplicity.One, typeof(Role), "RolePermission", RelationshipMultiplicity.Many, typeof(RolePermission), true)]
