-- The tables and columns that the business layer's SQL reads, joins and filters on.
-- Plain types that SQL Server and MariaDB both take.

CREATE TABLE T_Province (
    ProvinceID int NOT NULL PRIMARY KEY,
    ProvinceName varchar(50) NOT NULL,
    DistrictName varchar(50) NOT NULL
);

CREATE TABLE T_City (
    CityID int NOT NULL PRIMARY KEY,
    ProvinceID int NOT NULL,
    CityName varchar(50) NOT NULL
);

CREATE TABLE T_SsStep (
    StepID int NOT NULL PRIMARY KEY,
    StepName varchar(50) NOT NULL
);

CREATE TABLE T_ScenicSpots (
    SmID int NOT NULL PRIMARY KEY,
    SmX float(53) NOT NULL,
    SmY float(53) NOT NULL,
    SsName varchar(100) NOT NULL,
    SsState int NOT NULL,
    SsStep int NOT NULL,
    AddPersonID int NOT NULL,
    VerifyID int NOT NULL,
    AddTime datetime NOT NULL,
    VerifyTime datetime NOT NULL
);

-- SsID and SmID both hold the spot's SmID: the spot queries read one, the service queries the other.
CREATE TABLE T_SsToCity (
    SsID int NOT NULL,
    SmID int NOT NULL,
    CityID int NOT NULL
);

CREATE TABLE T_Hotel (
    HtID int NOT NULL PRIMARY KEY,
    HtName varchar(100) NOT NULL,
    HtContactor varchar(50) NOT NULL,
    HtPhone varchar(30) NOT NULL,
    HtFax varchar(30) NOT NULL,
    HtDescribe varchar(1000) NOT NULL,
    HtStarLevel int NOT NULL,
    HtLevel int NOT NULL,
    HtState int NOT NULL,
    HtCapatity int NOT NULL,
    HtUrl varchar(200) NOT NULL,
    HtCityID int NOT NULL,
    HtPrice varchar(50) NOT NULL,
    AddPersonID int NOT NULL,
    VerifyID int NOT NULL,
    AddTime datetime NOT NULL,
    VerifyTime datetime NOT NULL
);

CREATE TABLE T_Restaurant (
    RtID int NOT NULL PRIMARY KEY,
    RtName varchar(100) NOT NULL,
    RtContactor varchar(50) NOT NULL,
    RtPhone varchar(30) NOT NULL,
    RtFax varchar(30) NOT NULL,
    RtDescribe varchar(1000) NOT NULL,
    RtStarLevel int NOT NULL,
    RtLevel int NOT NULL,
    RtState int NOT NULL,
    RtCityID int NOT NULL,
    RtFeature varchar(200) NOT NULL,
    RtCapatity int NOT NULL,
    RtUrl varchar(200) NOT NULL,
    RtPrice varchar(50) NOT NULL,
    AddPersonID int NOT NULL,
    VerifyID int NOT NULL,
    AddTime datetime NOT NULL,
    VerifyTime datetime NOT NULL
);

CREATE TABLE T_OtherLocation (
    OlID int NOT NULL PRIMARY KEY,
    OlName varchar(100) NOT NULL,
    OlContactor varchar(50) NOT NULL,
    OlPhone varchar(30) NOT NULL,
    OlFax varchar(30) NOT NULL,
    OlDescribe varchar(1000) NOT NULL,
    OlSort int NOT NULL,
    OlLevel int NOT NULL,
    OlState int NOT NULL,
    OlCapatity int NOT NULL,
    OlFeature varchar(200) NOT NULL,
    OlUrl varchar(200) NOT NULL,
    OlCityID int NOT NULL,
    OlPrice varchar(50) NOT NULL,
    AddPersonID int NOT NULL,
    VerifyID int NOT NULL,
    AddTime datetime NOT NULL,
    VerifyTime datetime NOT NULL
);

CREATE TABLE T_SsDescribe (
    SdID int NOT NULL PRIMARY KEY,
    SsID int NOT NULL,
    SdState int NOT NULL,
    SdDescribe varchar(8000) NOT NULL
);

CREATE TABLE T_SsType (
    SsTypeID int NOT NULL PRIMARY KEY,
    SsTypeName varchar(50) NOT NULL,
    SsBigTypeName varchar(50) NOT NULL
);

CREATE TABLE T_SsToType (
    SsID int NOT NULL,
    SsTypeID int NOT NULL
);

CREATE TABLE T_Behavior (
    BeID int NOT NULL PRIMARY KEY,
    BeName varchar(50) NOT NULL
);

CREATE TABLE T_SsToBe (
    SsID int NOT NULL,
    BeID int NOT NULL
);

CREATE TABLE T_SsImages (
    SiID int NOT NULL PRIMARY KEY,
    SiState int NOT NULL,
    SiUrl varchar(200) NOT NULL
);

CREATE TABLE T_SsToSi (
    SsID int NOT NULL,
    SiID int NOT NULL
);
