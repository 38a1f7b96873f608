/*
 * A rank criterion that is met once the player profile's rating reaches points, read from JSON
 * with a default of 0.
 */
using UnityEngine;

public class MonkeyRankCriteria : ICriteria, IJSONEntity
{
 public int points;

 public MonkeyRankCriteria(){}
 public void Call(){}
 public bool IsMet(){return PlayerProfile.GetInstance().rating >= points;}
 
 public void PopulateFromJSON(JSONWrapper json)
 {
  points = json.GetInt("points", 0);
 }
}
