/*
 * Describes a cache lookup: field-value pairs to match, a type and a flag.
 */
using System;
using System.Collections.Generic;

namespace Evrario {
	public class CacheSearchCriteria {
		public Dictionary<string, string> fieldData = new Dictionary<string, string>();
		public Type type;
		public bool includeInServerResponse;
	}
}
