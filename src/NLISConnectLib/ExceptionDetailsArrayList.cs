/*
 * A typed list of ExceptionDetails that refuses an entry when an existing one has the same program
 * and eCode, ignoring case.
 */
using System;
using System.Collections;

namespace NLISConnect
{
	public class ExceptionDetailsArrayList : ArrayList
	{
		public new ExceptionDetails this[int index]
		{
			get {return (ExceptionDetails)base[index];}
			set {base[index] = value;}
		}

		public int Add(ExceptionDetails ED)
		{
			for (int ct=0;ct<base.Count;ct++)
			{
				ExceptionDetails EE = (ExceptionDetails)base[ct];
				if (String.Compare(EE.program,ED.program,true) == 0 && String.Compare(EE.eCode,ED.eCode,true)== 0)
					return 0;	// Already got that one
			}
			return base.Add(ED);
		}
	}

}
