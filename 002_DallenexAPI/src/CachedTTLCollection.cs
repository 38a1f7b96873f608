/*
 * Keeps keyed items of T, each with its own lifetime, and mirrors every entry into PlayerPrefs
 * under storageName+"_"+key so entries outlive the in-memory list. Each item is wrapped in
 * JSONTTLData, which records when the entry was made and how many seconds it may live, and
 * serialises those values with the item. Current looks in memory first and, on a miss, loads the
 * entry from PlayerPrefs. Get and Set both purge expired entries, which also deletes them from
 * PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CachedTTLCollection<T> where T: class, IJSONEntity, IJSONEncodable, new() {
	private readonly string storageName;
	
	public CachedTTLCollection(string storageName) {
		this.storageName = storageName;
	}

	
	/// <summary>
	/// Holds one item with its key, creation time and lifeSpan; expired becomes true once duration
	/// reaches lifeSpan, e.g. with lifeSpan 30, after 30 seconds.
	/// </summary>
	class JSONTTLData<U> : IJSONEncodable, IJSONEntity where U: IJSONEntity, IJSONEncodable, new() {
		public JSONTTLData() : this(String.Empty, default(U)) {}
		public int lifeSpan = 30;
		/// <summary>
		/// Set at construction, so a new entry's lifetime starts now; PopulateFromJSON overwrites
		/// it with the stored time, so a reloaded entry keeps ageing from when it was saved.
		/// </summary>
		protected MongoDate lastTime = MongoDate.NowUTC;
		
		public JSONTTLData(string key, U data) {
			this.key = key;
			this.data = data;
		}
		
		public string key { get; private set; }
		
		public U data { get; private set; }
		
		public double duration {
			get {
				return (MongoDate.NowUTC - lastTime).sec;
			}
		}
		
		public bool expired {
			get {
				return (duration >= lifeSpan);
			}
		}
		
		public void PopulateFromJSON(JSONWrapper json) {
			lastTime = json.Get<MongoDate>("lastTime");
			// A stored entry with no lifeSpan gets 0, so it counts as expired at once.
			lifeSpan = json.GetInt("lifeSpan", 0);
			data = json.Get<U>("data");
			key = json.GetString("key", this.key);
		}
		
		public string ConvertToJSON() {
			JSONWrapper json = new JSONWrapper();
			
			json.Put("lastTime", lastTime);
			json.Put("lifeSpan", lifeSpan);
			json.Put("data", data);
			json.Put("key", key);
			
			return json.ToString();
		}
	}

	private List<JSONTTLData<T>> data = new List<JSONTTLData<T>>();

	/// <summary>
	/// Returns the entry for key from memory, or loads it from PlayerPrefs and adds it to the list;
	/// null when neither has it. It does not check expiry.
	/// </summary>
	private JSONTTLData<T> Current(string key) {
		JSONTTLData<T> current = data.Find((JSONTTLData<T> item) => { return item.key == key; } );
		
		if(current == null) {
			string jsonString = PlayerPrefs.GetString(storageName+"_"+key, string.Empty);
			if(!string.IsNullOrEmpty(jsonString)) {
				current = new JSONTTLData<T>();
				current.PopulateFromJSON(new JSONWrapper(jsonString));
				data.Add(current);
			}
		}
		
		return current;
	}
	
	public T Get(string key) {
		JSONTTLData<T> current = Current(key);
		
		// Runs after the lookup, so an expired entry that was just loaded is purged here, and the
		// expired check below still returns null for it.
		RemoveExpired();
		
		return current == null || current.expired ? null : current.data;
	}
	
	/// <summary>
	/// Replaces any entry for key with a fresh one whose clock starts now; the old list entry is
	/// dropped and the PlayerPrefs value is overwritten.
	/// </summary>
	public void Set(string key, T item, int ttl) {
		RemoveExpired();
		
		JSONTTLData<T> current = Current(key);
		
		if(current != null) {
			data.Remove(current);
		}

		current = new JSONTTLData<T>(key, item);
		current.lifeSpan = ttl;
		
		PlayerPrefs.SetString(storageName+"_"+key, current.ConvertToJSON());
		data.Add(current);
	}
	
	public void Remove(string key) {
		
		// FindAll returns a new list, so removing from data inside the loop does not disturb the
		// enumeration.
		foreach(JSONTTLData<T> item in data.FindAll((JSONTTLData<T> obj) => { return obj.key == key; })) {
			Remove(item);
		}
		PlayerPrefs.DeleteKey(storageName+"_"+key);
	}
	
	private void Remove(JSONTTLData<T> item) {
		data.Remove(item);
		PlayerPrefs.DeleteKey(storageName+"_"+item.key);
	}
	
	void RemoveExpired() {
		foreach(JSONTTLData<T> item in data.FindAll((JSONTTLData<T> obj) => { return obj.expired; })) {
			Remove(item);
		}
	}
}
