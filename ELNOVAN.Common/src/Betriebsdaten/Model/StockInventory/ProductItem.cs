/*
 * Models one node of a product tree. Each ProductItem holds its own ProductNumber and Name, string
 * ParentNode and Node values, the fields Bilanzkonto, Gegenkonto and KostenTraeger, year and
 * Sprache values for itself, a parallel set suffixed Parent, and a SubProducts collection of child
 * items. IsParent, IsExpanded and IsLastSelected are plain flags beside the data. Every settable
 * property writes through the inherited Set helper with a property expression, and the class has
 * no data contract attributes.
 */
using System.Collections.ObjectModel;

namespace ELNOVAN.Common.Betriebsdaten.Model.StockInventory
{
    public class ProductItem : BindableBase
    {
        private string parentnode;

        private string node;

        private int productNumber;

        private string name;

        private string bilanzkonto;

        private string gegenkonto;

        private string kostenTraeger;

        private int gueltigAbJahr;

        private int gueltigBisJahr;

        private int sprache;

        private int gueltigAbJahrParent;

        private int gueltigBisJahrParent;

        private int spracheParent;

        /// <summary>
        /// It is created once, is readonly, and SubProducts has no setter, so the list object is
        /// fixed for the item's life and children change only by adding to or removing from it;
        /// ObservableCollection raises CollectionChanged for each such change.
        /// </summary>
        private readonly ObservableCollection<ProductItem> subProducts = new ObservableCollection<ProductItem>();

        private bool isParent;

        private bool isExpanded;

        private bool isLastSelected;

        /// <summary>
        /// IsParent is passed in rather than derived from SubProducts, and nothing here keeps the
        /// two in step, so an item may be flagged as a parent with no children, or the reverse.
        /// </summary>
        public ProductItem(int productNumber, string name, bool isParent)
        {
            ProductNumber = productNumber;
            Name = name;
            IsParent = isParent;
        }

        /// <summary>
        /// Leaves ProductNumber and the year and Sprache values at 0, the strings null and the
        /// flags false until the caller sets them through the properties.
        /// </summary>
        public ProductItem()
        {
        }

        /// <summary>
        /// ParentNode and Node are strings kept apart from the SubProducts object links; the class
        /// does not check that a child's ParentNode matches its container's Node.
        /// </summary>
        public string ParentNode
        {
            get
            {
                return parentnode;
            }

            set
            {
                Set(() => ParentNode, ref parentnode, value);
            }
        }

        public string Node
        {
            get
            {
                return node;
            }

            set
            {
                Set(() => Node, ref node, value);
            }
        }

        public int ProductNumber
        {
            get
            {
                return productNumber;
            }

            set
            {
                Set(() => ProductNumber, ref productNumber, value);
            }
        }

        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                Set(() => Name, ref name, value);
            }
        }

        public string Bilanzkonto
        {
            get
            {
                return bilanzkonto;
            }

            set
            {
                Set(() => Bilanzkonto, ref bilanzkonto, value);
            }
        }

        public string Gegenkonto
        {
            get
            {
                return gegenkonto;
            }

            set
            {
                Set(() => Gegenkonto, ref gegenkonto, value);
            }
        }

        public string KostenTraeger
        {
            get
            {
                return kostenTraeger;
            }

            set
            {
                Set(() => KostenTraeger, ref kostenTraeger, value);
            }
        }

        /// <summary>
        /// GueltigAbJahr and GueltigBisJahr are stored as given; no check keeps the first at or
        /// below the second, and both read 0 when never set.
        /// </summary>
        public int GueltigAbJahr
        {
            get
            {
                return gueltigAbJahr;
            }

            set
            {
                Set(() => GueltigAbJahr, ref gueltigAbJahr, value);
            }
        }

        public int GueltigBisJahr
        {
            get
            {
                return gueltigBisJahr;
            }

            set
            {
                Set(() => GueltigBisJahr, ref gueltigBisJahr, value);
            }
        }

        public int Sprache
        {
            get
            {
                return sprache;
            }

            set
            {
                Set(() => Sprache, ref sprache, value);
            }
        }

        /// <summary>
        /// The Parent-suffixed values are only stored here; the class copies nothing from the item
        /// that holds it in SubProducts, so whoever builds the tree must fill them.
        /// </summary>
        public int GueltigAbJahrParent
        {
            get
            {
                return gueltigAbJahrParent;
            }

            set
            {
                Set(() => GueltigAbJahrParent, ref gueltigAbJahrParent, value);
            }
        }

        public int GueltigBisJahrParent
        {
            get
            {
                return gueltigBisJahrParent;
            }

            set
            {
                Set(() => GueltigBisJahrParent, ref gueltigBisJahrParent, value);
            }
        }

        public int SpracheParent
        {
            get
            {
                return spracheParent;
            }

            set
            {
                Set(() => SpracheParent, ref spracheParent, value);
            }
        }

        public ObservableCollection<ProductItem> SubProducts
        {
            get
            {
                return subProducts;
            }
        }

        /// <summary>
        /// Changing IsParent does not add or clear SubProducts.
        /// </summary>
        public bool IsParent
        {
            get
            {
                return isParent;
            }

            set
            {
                Set(() => IsParent, ref isParent, value);
            }
        }

        /// <summary>
        /// Only a stored flag; setting it has no effect on SubProducts.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }

            set
            {
                Set(() => IsExpanded, ref isExpanded, value);
            }
        }

        /// <summary>
        /// Only this item's flag changes; setting it true does not clear the flag on any other item
        /// in the tree.
        /// </summary>
        public bool IsLastSelected
        {
            get
            {
                return isLastSelected;
            }

            set
            {
                Set(() => IsLastSelected, ref isLastSelected, value);
            }
        }
    }
}
