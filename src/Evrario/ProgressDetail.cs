/*
 * Carries a status, a completion amount and partial data for a progress report.
 */
using System.Collections;

namespace Evrario {
	using Core.Models;
	using Core.Commands;

	public class ProgressDetail {
		public string status;
		public float completion;
		public Hashtable partialData;
	}
}
