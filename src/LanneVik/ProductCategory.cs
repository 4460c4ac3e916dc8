/*
 * Server document for a product category; it maps name and code to same-named keys after the base
 * mappings.
 */
using UnityEngine;
using System;
using System.Linq.Expressions;

namespace LanneVik
{
	[Serializable]
	public class ProductCategory : Evrario.ServerObjectDocument
	{
		public string name;
		public string code;
		
		public ProductCategory ()
		{

		}

		protected override void AddMappings()
		{
			base.AddMappings();
			AddMapping ("name", () => name);
			AddMapping ("code", () => code);
		}
	}
}
