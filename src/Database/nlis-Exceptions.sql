create table Exceptions (ID integer primary key autoincrement, RFIdentity text, NLISIdentity text, PIC text, ProgramCode text,
  ExceptionStatus text);
create table ExceptionCodes (ProgramCode text, ExceptionCode text, ShortDesc text, Instructions text, Critical integer,
  Reportable integer, Residual integer, SampleSize text, SampleType text, LightString text, primary key (ProgramCode, ExceptionCode));
