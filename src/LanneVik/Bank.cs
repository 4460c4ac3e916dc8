/*
 * Server document holding an int balance per string key, filled from the server field balances
 * with init turned off.
 */
using System;
using System.Collections.Generic;

namespace LanneVik {
	using Core.Models;
	using Core.Commands;
	using Evrario.Utils;
	using Evrario;

	[Serializable]
	public class Bank : ServerObjectDocument {
		public Dictionary<string, int> balances;

		protected override void AddMappings() {
			base.AddMappings();
			AddMapping("balances", () => balances, init:false);
		}
	}
}
