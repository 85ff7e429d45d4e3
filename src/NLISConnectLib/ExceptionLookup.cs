namespace NLISConnect
{
	/// <summary>
	/// Exceptions that are returned by NLIS when a NFVD/NFM status file is returned (as a seperate entity)
	/// </summary>
	public class ExceptionLookup
	{
		public string rfid;
		public string nlisid;
		public string pic;
		/// <summary>
		/// The list drops duplicate program/code pairs, so each exception appears once per lookup.
		/// </summary>
		public ExceptionDetailsArrayList exceptions;


		/// <summary>
		/// Exceptions that are returned by NLIS when a NFVD/NFM status file is returned (as a seperate entity)
		/// </summary>
		public ExceptionLookup(string RFID,string NLISID,string PIC)
		{
			// Null IDs become empty strings, so this constructor never leaves rfid, nlisid or pic
			// null.
			if (RFID == null)		this.rfid = string.Empty;		else this.rfid = RFID;
			if (NLISID == null)		this.nlisid = string.Empty;		else this.nlisid = NLISID;
			if (PIC == null)		this.pic = string.Empty;		else this.pic = PIC;
			this.exceptions = new ExceptionDetailsArrayList();
		}


		/// <summary>
		/// Exceptions that are returned by NLIS when a NFVD/NFM status file is returned (as a seperate entity)
		/// </summary>
		public ExceptionLookup()
		{
			this.rfid = "";
			this.nlisid = "";
			this.pic = "";
			this.exceptions = new ExceptionDetailsArrayList();
		}
	}
}
