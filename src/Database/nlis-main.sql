create table CMTags (ID integer primary key autoincrement, PIC text, RFIdentity text, NLISIdentity text, CMStatus text);
create table CurrentHoldings (RFIdentity text primary key, NLISIdentity text, PIC text, NLIS_LT_Status text, TransferDate text,
  TransferredBy text, NVDSerial text, FreeText text, PeriodOnConsigningPIC text, ExtendedStatus text default '');
create table Uploads (ID integer primary key autoincrement, RFIdentity text, NLISIdentity text, PIC text, Body text, KillDate text,
  KillTime text, ChainNo text, Market text, LeftWeight text, RightWeight text, LiveWeight text, LiveWeightQualifier text, LotNo text,
  Sex text, Dentition text, KillType text, MuscleScore text, MuscleScoreQualifier text, FatDepth text, FatScore text,
  FatScoreQualifier text, FatSiteQualifier text, NVD text, MgmntTag text, Species text, Operator text, ButtShape text,
  CarcBruiseLeft text, CarcBruiseRight text, UploadFlag text default '');
create table BodyMeasurements (ID integer primary key autoincrement, ChainNo text, Body text, KillDate text, Side text,
  Category text, Bruising text, Condemn text, CondemnArea text, Damage text, Grade text, SpecRef text);
