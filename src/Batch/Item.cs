using System;

namespace Batch
{
	// This class represents an "Item" represented by a reference, it can belong to a bundle
	public class Item
	{
		public Item()
		{
		}

		/// <summary>
		/// Reference is required and a null one throws ArgumentNullException; bundleRef may be null
		/// for an item outside any bundle.
		/// </summary>
		public Item(string reference, string bundleRef)
		{
			if (reference == null)
			{
				throw new ArgumentNullException();
			}
			
			this.Reference = reference;
			this.BundleReference = bundleRef;
		}

		/// <summary>
		/// Gets the reference
		/// </summary>
		public string Reference {
			get;
			protected set;
		}

		/// <summary>
		/// Gets the bundle reference
		/// </summary>
		public string BundleReference {
			get;
			protected set;
		}

		/// <summary>
		/// Indicates if the item is in bundle
		/// </summary>
		public bool IsInBundle()
		{
			// Only a null bundle reference means the item stands alone.
			return BundleReference != null;
		}
	}
}
