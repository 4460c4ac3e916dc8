/*
 * Bundles optional handlers for progress, finish, error and cache results, plus a group name.
 */
using System;
using System.Collections;

namespace Evrario {
	using Core.Modules;
	using Core.Models;
	using Core.Commands;

	public class QueueCallbacks {
		public Action<ProgressDetail> progress;
		public Action<ResponseObjectHandler> finished;
		public Action<Hashtable> error;
		public Action<ResponseObjectHandler> cache;
		public string group;
	}
}
