/*
 * A Batch item that adds an integer quantity to the reference and optional bundle reference held
 * by Item.
 */
namespace Batch
{
	public class Resource : Item
	{
		public Resource()
		{
		}

		public Resource(string reference, string bundleRef, int quantity) : base(reference, bundleRef)
		{
			this.Quantity = quantity;
		}

		/// <summary>
		/// Gets the quantity
		/// </summary>
		public int Quantity {
			get;
			protected set;
		}
	}
}
