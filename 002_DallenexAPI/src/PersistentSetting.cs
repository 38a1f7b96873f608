/*
 * Serializable setting descriptors pair a key name with a fallback, and implicit conversion reads
 * that key from GameSettings.instance.definition.data through the JSONWrapper getters. The
 * fallback survives only when the key is absent, since an unparsable bool, int or float value
 * becomes false or 0.
 */
using System;

[Serializable]
public class DefaultBool{
	public string name;
	public bool defaultedValue;
	
  public DefaultBool(){}
  
	/// <summary>
	/// Returning this goes through the implicit string operator, so ToString reports the resolved
	/// setting.
	/// </summary>
	public override string ToString () {return this;}
	
	public static implicit operator bool(DefaultBool d){
		bool temp = d.defaultedValue;
		GameSettings.instance.definition.data.Get(d.name, ref temp);
		return temp;
	}

  public static implicit operator string(DefaultBool d){return ((bool)d).ToString();}
}

[Serializable]
public class DefaultFloat{
	public string name;
	public float defaultedValue;
	
  public DefaultFloat(){}
  
	public override string ToString () {return this;}
	
	public static implicit operator float(DefaultFloat d){
		float temp = d.defaultedValue;
		GameSettings.instance.definition.data.Get(d.name, ref temp);
		return temp;
	}
  
  public static implicit operator string(DefaultFloat d){return ((float)d).ToString();}
}

[Serializable]
public class DefaultInt{
	public string name;
	public int defaultedValue;
	
  public DefaultInt(){}
  
	public override string ToString () {return this;}
	
	public static implicit operator int(DefaultInt d){
		int temp = d.defaultedValue;
		// An empty name returns the fallback without a lookup.
		if(d.name.Length == 0){
			return temp;
		}
		GameSettings.instance.definition.data.Get(d.name, ref temp);
		return temp;
	}
  
  public static implicit operator string(DefaultInt d){return ((int)d).ToString();}
}

[Serializable]
public class DefaultString{
	public string name;
	public string defaultedValue;
	
  public DefaultString(){}
  
	public static implicit operator string(DefaultString d){
		string temp = d.defaultedValue;
		// A key present with a JSON null yields null, not the fallback.
		GameSettings.instance.definition.data.Get(d.name, ref temp);
		return temp;
	}
}
