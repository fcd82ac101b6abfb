-- Project1047's tables in plain SQLite: one for each entity, named as its class without "CE".
CREATE TABLE User (UserID INTEGER PRIMARY KEY, Username TEXT NOT NULL, Email TEXT, IsDeleted INTEGER NOT NULL DEFAULT 0,
    IsRequestAccessEmail INTEGER NOT NULL DEFAULT 0, RoleID INTEGER NOT NULL, TransactionID INTEGER NOT NULL DEFAULT 1);
CREATE TABLE UserDetail1047 (UserID INTEGER PRIMARY KEY REFERENCES User (UserID), Company TEXT, Phone TEXT, TransactionID INTEGER NOT NULL);
CREATE TABLE ProductResource1047 (ProductResourceID INTEGER PRIMARY KEY, Name TEXT, Url TEXT, TransactionID INTEGER NOT NULL);
CREATE TABLE ModelScenario (ScenarioID INTEGER PRIMARY KEY, ShareTypeID INTEGER NOT NULL, UserID INTEGER, IsDefault INTEGER,
    ModelID TEXT, Name TEXT, TransactionID INTEGER NOT NULL);
CREATE TABLE Archive (ArchiveID INTEGER PRIMARY KEY, EntityName TEXT NOT NULL, EntityID INTEGER NOT NULL,
    EntityTransactionID INTEGER NOT NULL, Comment TEXT, Data TEXT, TransactionID INTEGER NOT NULL);

-- the user modification key: counted up at each change of a user or a user detail
CREATE TABLE UserModification (ModificationKey INTEGER NOT NULL);
INSERT INTO UserModification VALUES (0);
CREATE TRIGGER UserInserted AFTER INSERT ON User BEGIN UPDATE UserModification SET ModificationKey = ModificationKey + 1; END;
CREATE TRIGGER UserUpdated AFTER UPDATE ON User BEGIN UPDATE UserModification SET ModificationKey = ModificationKey + 1; END;
CREATE TRIGGER UserDeleted AFTER DELETE ON User BEGIN UPDATE UserModification SET ModificationKey = ModificationKey + 1; END;
CREATE TRIGGER UserDetailInserted AFTER INSERT ON UserDetail1047 BEGIN UPDATE UserModification SET ModificationKey = ModificationKey + 1; END;
CREATE TRIGGER UserDetailUpdated AFTER UPDATE ON UserDetail1047 BEGIN UPDATE UserModification SET ModificationKey = ModificationKey + 1; END;
CREATE TRIGGER UserDetailDeleted AFTER DELETE ON UserDetail1047 BEGIN UPDATE UserModification SET ModificationKey = ModificationKey + 1; END;
