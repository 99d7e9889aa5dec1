namespace Batch
{
	// This class represents a feature for an user
	public class Feature : Item
	{
	
		public Feature()
		{
		}
		
		/// <summary>
		/// A ttl of zero or below marks the feature as lifetime, and Ttl then carries no meaning.
		/// </summary>
		public Feature(string reference, string bundleRef, string value, long ttl) : base(reference, bundleRef)
		{
			this.Value = value;
			this.Ttl = ttl;
		}

		/// <summary>
		/// Gets the value
		/// </summary>
		public string Value {
			get;
			protected set;
		}

		/// <summary>
		/// Gets the time to live (in seconds) of the feature 
		/// NOTA : this value should be ignored if the feature is lifetime (= IsLifetime returns true)
		/// </summary>
		public long Ttl
		{
			get;
			protected set;
		}
		
		/// <summary>
		/// Only a null Value counts as absent.
		/// </summary>
		public bool HasValue()
		{
			return this.Value != null;
		}

		/// <summary>
		/// Indicates if the feature is life time 
		/// <see cref="Ttl"/>
		/// </summary>
		public bool IsLifetime() {
			// Example: Ttl 0 or -1 gives true, and Ttl 3600 gives false.
			return this.Ttl <= 0;
		}
	}
}
