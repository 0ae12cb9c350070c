/*
 * Builds a two-level product tree for stock inventory from the cached product records, filtered by
 * language, year and balance account. The first pass converts every record and collects matching
 * top-level roots. The second pass attaches matching child records to their roots. Roots without
 * children are then removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ELNOVAN.Common.Betriebsdaten;
using ELNOVAN.Common.Betriebsdaten.Model.StockInventory;

namespace ELNOVAN.UI.Betriebsdaten.Common
{
	public class StockHelper
	{
		public static List<ProductItem> GetProducts(int userLanguageCode, int userCurrentYear, string bilanzkonto)
		{
			var treeProducts = new List<ProductItem>();
			try
			{
				var atVorratInventarProdukts = AtSharedCache.AtVorratInventarProdukts;
				var products = new List<ProductItem>();
				foreach (var atVorratInventarProdukt in atVorratInventarProdukts)
				{
					// A missing parent validity defaults to the years 0 to 9999, and a missing
					// parent language defaults to 0.
					var product = new ProductItem
					              {
						              IsParent = atVorratInventarProdukt.Ebene == 0,
						              ParentNode = atVorratInventarProdukt.ParentNode,
						              Node = atVorratInventarProdukt.Node,
						              ProductNumber = atVorratInventarProdukt.Code,
						              Name = atVorratInventarProdukt.Name,
						              Bilanzkonto = atVorratInventarProdukt.Bilanzkonto,
						              Gegenkonto = atVorratInventarProdukt.Gegenkonto,
						              KostenTraeger = atVorratInventarProdukt.KostenTraeger,
						              GueltigAbJahr = atVorratInventarProdukt.GueltigAbJahr,
						              GueltigBisJahr = atVorratInventarProdukt.GueltigBisJahr,
						              Sprache = atVorratInventarProdukt.Sprache,
						              GueltigAbJahrParent = atVorratInventarProdukt.GueltigAbJahrParent ?? 0,
						              GueltigBisJahrParent = atVorratInventarProdukt.GueltigBisJahrParent ?? 9999,
						              SpracheParent = atVorratInventarProdukt.SpracheParent ?? 0
					              };
					products.Add(product);
					// Top-level records (Ebene 0) become roots when both languages match and the
					// year lies within the parent validity range. Their own GueltigAbJahr and
					// GueltigBisJahr are not checked here.
					if (product.IsParent
						&& product.SpracheParent == userLanguageCode
						&& product.Sprache == userLanguageCode
						&& product.GueltigAbJahrParent <= userCurrentYear && product.GueltigBisJahrParent >= userCurrentYear
						&& product.Bilanzkonto == bilanzkonto)
					{
						treeProducts.Add(product);
					}
				}

				foreach (var product in products.ToList())
				{
					if (product.IsParent)
					{
						continue;
					}

					// Other records are checked against their own validity and attached to the
					// first root whose Node equals their ParentNode. A record whose parent is not
					// a root is dropped.
					if (product.Sprache == userLanguageCode
						&& product.GueltigAbJahr <= userCurrentYear && product.GueltigBisJahr >= userCurrentYear
						&& product.Bilanzkonto == bilanzkonto)
					{
						treeProducts.Find(p => p.Node == product.ParentNode)?.SubProducts.Add(product);
					}
				}
				// Removes every root left without children, for example a root whose only child's
				// validity ended the year before.
				treeProducts.RemoveAll(p => !p.SubProducts.Any());

				return treeProducts;
			}
			catch (Exception)
			{
				// ignored
			}

			// Reached only after an exception, returning whatever roots had been gathered up to
			// that point.
			return treeProducts;
		}
	}
}
