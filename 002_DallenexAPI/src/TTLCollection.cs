/*
 * Keyed store of TTLData items with optional expiry on access. With autoExpire set, Get and Set
 * first drop every expired item. PostUpdate is called after each change so that subclasses can
 * react.
 */
using System.Collections.Generic;

public abstract class AbstractTTLCollection<T, U> where T: class where U: TTLData<T> {
	
	protected Dictionary<string, U> data = new Dictionary<string, U>();
	private bool autoExpire;
	
	protected AbstractTTLCollection() {
		
	}
	
	protected AbstractTTLCollection(bool autoExpire) {
		this.autoExpire = autoExpire;
	}
	
	public U Get(string key) {
		return Get(key, null);
	}
	
	public U Get(string key, U defaultValue) {
		if(autoExpire) RemoveExpired();
		U value = defaultValue;
		if(data.ContainsKey(key)) {
			value = data[key];
		}
		// A found or default value is written back with Set, so a default for a missing key is
		// stored, e.g. Get("a", d) leaves d under "a". Without autoExpire, an expired item is
		// still returned.
		if(value != null) {
			if(autoExpire && value.expired) {
				Remove(key);
				value = null;
			} else {
				Set(key, value);
			}
		}
		return value;
	}
	
	public void Remove(string key) {
		data.Remove(key);
		PostUpdate();
	}
	
	public void RemoveAll() {
		data.Clear();
		PostUpdate();
	}
	
	public void RemoveExpired() {
		// Keys are collected first because removing from a Dictionary while enumerating it throws.
		List<string> expired = new List<string>();
		
		foreach(KeyValuePair<string, U> kvp in data) {
			if(kvp.Value.expired) expired.Add(kvp.Key);
		}
		
		foreach(string key in expired) {
			Remove(key);
		}
		
		PostUpdate();
	}
	
	public U Set(string key, U item) {
		if(autoExpire) RemoveExpired();
		
		if(data.ContainsKey(key)) {
			data[key] = item;
		} else {
			data.Add(key, item);
		}
		
		PostUpdate();
		
		return item;
	}
	
	protected virtual void PostUpdate() {}
}

public class TTLCollection<T> : AbstractTTLCollection<T, TTLData<T>> where T: class {

	public TTLCollection() : base() {}
	
	public TTLCollection(bool autoExpire) : base(autoExpire) {}

}
