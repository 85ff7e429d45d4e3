using System;
using System.Data;

namespace NLISConnect
{
	/// <summary>
	/// One exception is identified by its program code plus its exception code. Every other field
	/// keeps the default set here unless a caller assigns it.
	/// </summary>
	public class ExceptionDetails
	{
		public string eCode = "";			// eCode, 4 chars
		public string program = "";			// program, 3 chars
		public string shortDesc="";			// Short text string
		public string instructions="";		// Instruction text string
		public bool critical=true;			// Is it a critical error rather than a warning?
		public bool reportable = false;			// Update to NLIS from PIC copy?
		public bool residual = false;
		public string sampleSize="I";		// Is it 'I' or 'M'?
		public string sampleType="0";		// 0=Not set / 1=Chemical / 2=Genetic
		public string lightString="";

		/// <summary>
		/// Holds an Exception that was read from NLIS.  Basically we just hold the proper codes and their description, so we can look them up and display/use them if required
		/// </summary>
		public ExceptionDetails(){}


		/// <summary>
		/// Holds an Exception that was read from NLIS.  Basically we just hold the proper codes and their description, so we can look them up and display/use them if required
		/// </summary>
		public ExceptionDetails(DataRow Row)
		{
			// Only the two identifying fields are read from the row, with separators removed.
			// Critical, sample and text fields keep their defaults.
			this.eCode = Net.Common.Util.RemoveSeparators(Row["ExceptionStatus"].ToString());
			this.program = Net.Common.Util.RemoveSeparators(Row["ProgramCode"].ToString());
		}


		/// <summary>
		/// Holds an Exception that was read from NLIS.  Basically we just hold the proper codes and their description, so we can look them up and display/use them if required
		/// </summary>
		public ExceptionDetails(string ECode,string Program)
		{
			// Values are stored as given, with no trimming and no null check.
			this.eCode = ECode;
			this.program = Program;
		}
	}
}
