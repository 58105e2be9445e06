namespace MELDADEX.APP.Common
{
	public interface IMiniCache
	{
		void Add(string key, object value);
		void Remove(string key);
		object Get(string key);
	}

	/// <summary>
	/// Pick returns the value and removes it, so each added value can be taken once.
	/// </summary>
	public interface IMiniPool
	{
		void Add(string key, object value);
		void Remove(string key);
		object Pick(string key); // similar to Get but removes the value 
	}
}
