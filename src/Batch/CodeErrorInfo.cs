using System;
using System.Collections.Generic;

namespace Batch
{
	// This class represents an error code sent by Batch
	public class CodeErrorInfo
	{
		public CodeErrorInfo()
		{
		}

		/// <summary>
		/// MissingApplications stays null unless a list is passed, so callers should test
		/// HasMissingApplications rather than read the list directly.
		/// </summary>
		public CodeErrorInfo(CodeErrorInfoType type,
		                     List<Application> MissingApplications = null)
		{
			this.Type = type;
			
			if (MissingApplications != null)
			{
				this.MissingApplications = MissingApplications;
			}
		}

		/// <summary>
		/// Gets the Error type
		/// </summary>
		public CodeErrorInfoType Type {
			get;
			protected set;
		}
		
				/// <summary>
		/// Gets the custom "missing applications"
		/// </summary>
		public List<Application> MissingApplications {
			get;
			protected set;
		}
		
		public bool HasMissingApplications()
		{
			// False for both a null list and an empty one.
			return this.MissingApplications != null && this.MissingApplications.Count > 0;
		}
	}
}
