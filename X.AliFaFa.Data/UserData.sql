-- Schema of the template database UserData.MDB (an SQLite file read through the OleDb
-- stand-in in stubs/OleDb). The build runs this script into a new file (see X.AliFaFa.Data.csproj)
-- and the program copies that file per user. Types are written the Access way; SQLite accepts
-- them and Mono.Data.Sqlite reads YESNO as Boolean and DATETIME as DateTime.
-- Columns are described in src/AliProductDataSet.cs.

CREATE TABLE AliProducts
(
    ID INTEGER NOT NULL PRIMARY KEY,
    Title TEXT(255),
    Url TEXT(255),
    AliPay YESNO NOT NULL,
    Price TEXT(50),
    ExtPrice TEXT(50),
    ThumbnailUrl TEXT(255),
    UpdateTime DATETIME
);

CREATE TABLE AliProductInfos
(
    ID INTEGER NOT NULL PRIMARY KEY,
    KeyWord TEXT(255),
    Memo TEXT(255),
    SubClass TEXT(255),
    Star INTEGER,
    ReCommand YESNO,
    Price TEXT(50),
    OverTime DATETIME
);

CREATE TABLE ReporstPlan
(
    ID INTEGER NOT NULL PRIMARY KEY,
    TimePoint BIGINT NOT NULL,
    StartDate DATETIME NOT NULL,
    SpanDays INTEGER NOT NULL
);

CREATE TABLE AliPridocutThumbnail
(
    ID INTEGER NOT NULL PRIMARY KEY,
    ImageType TEXT(50),
    ImageData IMAGE,
    UpdateTime DATETIME
);

CREATE TABLE RepostHistory
(
    ID INTEGER NOT NULL,
    Message MEMO,
    Success YESNO NOT NULL,
    BeginTime DATETIME NOT NULL,
    EndTime DATETIME NOT NULL
);
CREATE INDEX RepostHistory_Index ON RepostHistory (BeginTime);

CREATE TABLE Ranking
(
    ID INTEGER NOT NULL,
    KeyWord TEXT(255) NOT NULL,
    Title TEXT(255),
    Url TEXT(255),
    [UpDate] DATETIME NOT NULL,
    [Top] INTEGER NOT NULL
);
CREATE INDEX Ranking_Index ON Ranking (KeyWord);

-- The same table and index that X.AliFaFa.Data.AliClub.BlogVisitingData creates when missing.
CREATE TABLE BlogVisitRecode
(
    Account CHAR(255) NOT NULL UNIQUE,
    IsVisited YESNO NOT NULL,
    VisitingSuccess YESNO,
    VisitingTime DATETIME,
    Message Text
);
CREATE INDEX BlogVisitRecode_Index ON BlogVisitRecode (Account);

CREATE TABLE ClubPostNotes
(
    ThreadId TEXT(50) NOT NULL,
    Success YESNO NOT NULL,
    CreateTime DATETIME,
    NoteId TEXT(50),
    Subject TEXT(255),
    Note MEMO,
    Message MEMO
);
CREATE INDEX ClubPostNotes_Index ON ClubPostNotes (ThreadId);
