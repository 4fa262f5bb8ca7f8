-- Tables of the service's entity model (SkeletonModel) and the seed: the anonymous user and one administrator, both with the empty password.
CREATE TABLE EventLogs (
  EventLogID char(36) NOT NULL PRIMARY KEY,
  TimeStamp datetime NOT NULL,
  Code int NULL,
  Source varchar(255) NULL,
  Message longtext NOT NULL,
  User varchar(255) NULL,
  Host varchar(255) NULL,
  Severity tinyint unsigned NOT NULL
);

CREATE TABLE Roles (
  RoleID char(36) NOT NULL PRIMARY KEY,
  Name varchar(255) NOT NULL,
  Description varchar(255) NOT NULL
);

CREATE TABLE Users (
  UserID char(36) NOT NULL PRIMARY KEY,
  FirstName varchar(255) NULL,
  LastName varchar(255) NULL,
  Password varchar(255) NULL,
  UserName varchar(255) NOT NULL,
  TitleBefore varchar(255) NULL,
  TitleAfter varchar(255) NULL,
  Salutation varchar(255) NULL
);

CREATE TABLE UserRoles (
  UserID char(36) NOT NULL REFERENCES Users (UserID) ON DELETE CASCADE,
  RoleID char(36) NOT NULL REFERENCES Roles (RoleID) ON DELETE CASCADE,
  PRIMARY KEY (UserID, RoleID)
);

CREATE TABLE UserPermissions (
  UserID char(36) NOT NULL REFERENCES Users (UserID) ON DELETE CASCADE,
  PermissionID char(36) NOT NULL,
  Allow bool NOT NULL,
  `Deny` bool NOT NULL,
  PRIMARY KEY (UserID, PermissionID)
);

CREATE TABLE RolePermissions (
  RoleID char(36) NOT NULL REFERENCES Roles (RoleID) ON DELETE CASCADE,
  PermissionID char(36) NOT NULL,
  Allow bool NOT NULL,
  `Deny` bool NOT NULL,
  PRIMARY KEY (RoleID, PermissionID)
);

INSERT INTO Users (UserID, UserName, Password) VALUES
  ('00000000-0000-0000-0000-000000000000', 'Anonymous', MD5('DEFAULT_PASSWORD_PLACEHOLDER'));
INSERT INTO Users (UserID, UserName, FirstName, LastName, Salutation, Password) VALUES
  ('6f1c2d7e-3b4a-4c5d-8e9f-0a1b2c3d4e5f', 'admin', 'Správce', 'Systému', 'správce', MD5('DEFAULT_PASSWORD_PLACEHOLDER'));
