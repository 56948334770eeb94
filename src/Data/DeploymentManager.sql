-- Deployment Manager schema. The data layer runs this script on every connection it opens, so a
-- new database file is a working database.
PRAGMA foreign_keys = ON;

CREATE TABLE IF NOT EXISTS Project (
    ProjectID INTEGER PRIMARY KEY,
    ProjectName TEXT UNIQUE,
    Description TEXT);

CREATE TABLE IF NOT EXISTS Environment (
    EnvironmentID INTEGER PRIMARY KEY,
    ProjectID INTEGER REFERENCES Project (ProjectID) ON DELETE CASCADE,
    EnvironmentName TEXT,
    UNIQUE (ProjectID, EnvironmentName));

CREATE TABLE IF NOT EXISTS ServerType (
    ServerTypeID INTEGER PRIMARY KEY,
    ServerTypeName TEXT,
    Category TEXT);

CREATE TABLE IF NOT EXISTS Server (
    ServerID INTEGER PRIMARY KEY,
    ServerName TEXT UNIQUE,
    ServerTypeID INTEGER REFERENCES ServerType (ServerTypeID) ON DELETE CASCADE);

CREATE TABLE IF NOT EXISTS Release (
    ReleaseID INTEGER PRIMARY KEY,
    ProjectID INTEGER REFERENCES Project (ProjectID) ON DELETE CASCADE,
    VersionNumber TEXT,
    ReleasePath TEXT,
    UNIQUE (ProjectID, VersionNumber));

CREATE TABLE IF NOT EXISTS ServerSetting (
    ServerSettingID INTEGER PRIMARY KEY,
    ServerID INTEGER REFERENCES Server (ServerID) ON DELETE CASCADE,
    EnvironmentID INTEGER REFERENCES Environment (EnvironmentID) ON DELETE CASCADE,
    AppPoolName TEXT,
    DeploymentPath TEXT,
    UNIQUE (ServerID, EnvironmentID, AppPoolName));

CREATE TABLE IF NOT EXISTS EmailSetting (
    SendEmailDetailID INTEGER PRIMARY KEY,
    ProjectID INTEGER UNIQUE REFERENCES Project (ProjectID) ON DELETE CASCADE,
    SmtpServer TEXT,
    FromAddress TEXT,
    ToAddress TEXT);

CREATE TABLE IF NOT EXISTS MailLog (
    MailLogID INTEGER PRIMARY KEY,
    MailMessage TEXT,
    Body TEXT,
    LoggedOn TEXT DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS ReleaseAppliedLog (
    LogID INTEGER PRIMARY KEY,
    ReleaseID INTEGER REFERENCES Release (ReleaseID) ON DELETE CASCADE,
    EnvironmentID INTEGER REFERENCES Environment (EnvironmentID) ON DELETE CASCADE,
    ServerName TEXT,
    Status TEXT,
    AppliedOn TEXT DEFAULT CURRENT_TIMESTAMP);

CREATE TABLE IF NOT EXISTS SystemSetting (
    SystemSettingID INTEGER PRIMARY KEY,
    ProjectID INTEGER,
    EnvironmentID INTEGER,
    SettingType TEXT,
    SettingName TEXT,
    SettingValue TEXT,
    UNIQUE (ProjectID, EnvironmentID, SettingType, SettingName));

CREATE TABLE IF NOT EXISTS EntityClass (
    EntityName TEXT PRIMARY KEY,
    EntityXml TEXT);

CREATE TABLE IF NOT EXISTS EntityAssembly (
    AssemblyID INTEGER PRIMARY KEY,
    AssemblyBytes BLOB,
    CsCode TEXT);

-- Written by the product's database scripts; the data layer only reads it.
CREATE TABLE IF NOT EXISTS ScriptLog (
    ScriptLogID INTEGER PRIMARY KEY,
    BaselineVersionName TEXT,
    IMPLName TEXT,
    ScriptName TEXT,
    AppliedOn TEXT DEFAULT CURRENT_TIMESTAMP);

INSERT OR IGNORE INTO ServerType (ServerTypeID, ServerTypeName, Category) VALUES
    (1, 'IIS', 'Web'),
    (2, 'Windows Service', 'Application'),
    (3, 'SQL Server', 'Database');
