/*
 * Runs the berserker bonus: Apply plays the rage animation on a player's character and parks a new
 * Berserker bonus in the static queue, ShowEffect spawns the visual effect and hands that queued
 * bonus to the player, and Clean empties the queue once Apply's sequence ends. Local and
 * server-driven triggers both lead into Apply through JobManager coroutines, which posts
 * OnActionComplete when done.
 */
using UnityEngine;
using System.Collections;
using System;

public class Berserker : TurnBonus 
{
	public const string shader = "VertexLit";
	
	public static int TURNS = 4;
	public static int MULTIPLIER = 2;
	
	/// <summary>
	/// Counts Apply calls across all players; the very first call always gets the close-up camera,
	/// later ones about 40% of the time.
	/// </summary>
	static int count = 0;
	static Berserker queue;
	
	public int multiplier = 2;
	
	public Berserker(int turns, int multiplier) : base(turns)
	{
		type = BonusType.BERSERKER;
		nameCode = "Berserker";
		this.multiplier = multiplier;
	}
		
	public static void ApplyLocal(GamePlayer p)
	{
		JobManager.instance.StartCoroutine(Apply(p, TURNS, MULTIPLIER));
	}
	
	public static void ApplyFromServer(GamePlayer p, ServerMoveData moveData)
	{
		// data[1] holds the turn count and data[2] the multiplier; int.Parse throws if either is
		// not an integer.
		JobManager.instance.StartCoroutine(Apply(p, int.Parse(moveData.data[1]), int.Parse(moveData.data[2])));
	}
		
	static IEnumerator Apply(GamePlayer p, int turns, int multiplier)
	{
		Debug.Log("Berserker.Apply");
		queue = new Berserker(turns, multiplier);
		
		float rnd = UnityEngine.Random.Range(0.0f, 1.0f);
		bool isCloseUp = false;
		if( rnd < 0.4f || count == 0 )
		{
			p.character.EnablePersonalCamera();
			isCloseUp = true;
		}
		count++;
		
		p.character.face.QueueExpression(EyeType.SCRUNCH, MouthType.WIDE);
		
		yield return JobManager.instance.StartCoroutine(p.character.DoBerserker());
		
		if(isCloseUp)
		{
			if(UnityEngine.Random.Range(0.0f, 1.0f) < 0.2f)
			{
				p.character.face.ChangeEyes(EyeType.LOOK_LEFT);
				p.character.face.ChangeMouth(MouthType.GRITTED);
				yield return new WaitForSeconds(0.4f);
				p.character.face.ChangeEyes(EyeType.LOOK_RIGHT);
				p.character.face.ChangeMouth(MouthType.GRITTED);
				yield return new WaitForSeconds(0.2f);
			}
			yield return new WaitForSeconds(0.3f);
		}	
		
		Clean();
		Messenger.postMessage(GameMessageType.OnActionComplete);
	}
	
	public static void ShowEffect(BMonkey character)
	{	
		GameObject bonusPrefab;
		// Levels below 2 pick the low-detail prefab.
		int q = BMQualityManager.LevelFromQuality(BMQualityManager.GetLevel());
		
		if( q < 2 )
		{
			bonusPrefab = BonusManager.GetInstance().berserkerEffectLo;
		}
		else
		{
			bonusPrefab = BonusManager.GetInstance().berserkerEffect;
		}
		
		GameObject effect = GameObject.Instantiate(bonusPrefab) as GameObject;
		effect.audio.pitch = character.audioPitch;
		effect.transform.position = character.transform.position;
		
		// The character is tinted from white to red only when it gains its first berserker bonus;
		// otherwise the queued bonus is just added.
		if( character.gamePlayer.HasBonus(BonusType.BERSERKER) == false )
		{
			character.gamePlayer.AddBonus(queue);
			character.RefreshShaders();
			character.OnUpdateMatColour(Color.white);
			iTween.ValueTo(character.gameObject, iTween.Hash("time", 2.0f, "from", Color.white, "to", Color.red, "onupdate", "OnUpdateMatColour"));
		}
		else
		{
			character.gamePlayer.AddBonus(queue);
		}
		
	}
	
	static void Clean()
	{
		queue = null;
	}
}
