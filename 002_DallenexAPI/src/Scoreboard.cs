/*
 * Drives the match scoreboard: a dedicated camera draws player rows into a render texture, either
 * every frame on higher quality levels or only on demand in LateUpdate when a bonus or player
 * update message sets isRender. It also runs a countdown bar whose sprite shrinks as time runs
 * out, advanced by an external caller through CustomUpdate, and raises onTimerComplete when it
 * expires.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scoreboard : MonoBehaviour 
{
	public event System.Action onTimerComplete;
	//scoreboard
	public ScoreboardPlayer[] playerDispList = new ScoreboardPlayer[4];
	public bool isScoreboardEnabled = true;
	
	//timer
	public RenderTexture[] renderTextures;
	public Camera scoreboardCam;
	public GameObject timer;
	float endTime;
	int timerLen;
	float startTimerScaleX;
	bool isTiming = false;
	tk2dSprite timerSprite;
	public AudioClip timerLoop;
	
	bool isRender;
	bool isRenderLateMode;
	
	
	// Use this for initialization
	void Awake () 
	{
		timerSprite = timer.GetComponent<tk2dSprite>();
		startTimerScaleX = timerSprite.scale.x;
		timer.gameObject.SetActive(false);
		
		for(int i =0; i<playerDispList.Length; ++i)
		{
			playerDispList[i].gameObject.SetActive(false);
		}
		
		Messenger<int>.addListener(GameMessageType.OnBonusUpdated, OnPlayerBonusUpdate);
		Messenger<int>.addListener(GameMessageType.OnScoreboardPlayerUpdated, OnPlayerUpdate);
		
		isRenderLateMode = true;
		
		scoreboardCam.targetTexture = renderTextures[0];
		
		// Above level 1 the texture is enlarged to 1024x256 and the camera renders itself each
		// frame, so isRender has no effect.
		if ( BMQualityManager.GetLevel() > 1)
		{
			scoreboardCam.targetTexture.width = 1024;
			scoreboardCam.targetTexture.height = 256;
			isRenderLateMode = false; //render using camera update loop
		}
		
		Matrix4x4 projMatrix = Matrix4x4.Ortho(0f, scoreboardCam.targetTexture.width, scoreboardCam.targetTexture.height, 0f, -1f, 1f);
		GL.LoadIdentity();
    	GL.LoadProjectionMatrix(projMatrix);
		
		scoreboardCam.enabled = !isRenderLateMode;
	}
	
	void OnDestroy()
	{
		Messenger<int>.removeListener(GameMessageType.OnBonusUpdated, OnPlayerBonusUpdate);
		Messenger<int>.removeListener(GameMessageType.OnScoreboardPlayerUpdated, OnPlayerUpdate);
	}
	
	public void SetPlayers(List<GamePlayer> playerList)
	{
		// Player i fills display slot i, so the list must not exceed the number of slots.
		for( int i=0; i<playerList.Count; ++i )
		{
			GamePlayer player = playerList[i];
			
			ScoreboardPlayer displayPlayer = playerDispList[i];
			displayPlayer.gameObject.SetActive(true);
			GameObject head = playerDispList[i].SetPlayer(player);
			
			player.character.face.copyFace = head.GetComponent<MonkeyFace>();
			
		}
	}
	
	void OnPlayerBonusUpdate(int playerId)
	{
		if(isScoreboardEnabled)
		{
			// playerId is used directly as a slot index, so ids must match the order given to
			// SetPlayers.
			playerDispList[playerId].UpdateBonuses();
			isRender = true;
		}
	}
	
	void OnPlayerUpdate(int playerId)
	{
		if(isScoreboardEnabled)
		{
			isRender = true;
		}
	}
	
	public void ForceLateRender()
	{
		isRender = true;
	}
	
	//scoreboard manager stuff
	public void StartTimer(int amount)
	{
		audio.clip = timerLoop;
		// Shorter timers play faster: 5 seconds gives a pitch of about 1.13, 10 seconds about
		// 0.02.
		audio.pitch = 1.0f + (5.6f-amount)/4.5f;
		audio.Play();
		
		timerLen = amount;
		endTime = Time.time + amount;
		
		timer.gameObject.SetActive(true);
		timerSprite.scale = new Vector3(startTimerScaleX, timerSprite.scale.y, timerSprite.scale.z );
		isTiming = true;
		
		foreach(ScoreboardPlayer sp in playerDispList)
		{
			sp.HideLoading();
		}
		
	}
	
	public void CompleteTimer()
	{
		isTiming = false;
		timer.gameObject.SetActive(false);
		if (onTimerComplete != null)
		{
			onTimerComplete();
		}
	}
	
	public void CustomUpdate()
	{
		if( isTiming )
		{
			float curTimerValue = endTime - Time.time; 
			if (curTimerValue < 0 )
			{
				CompleteTimer();
			}
			else
			{
				// Bar width is proportional to time left, e.g. 2.5 of 10 seconds remaining leaves
				// 25% of the starting scale.
				timerSprite.scale = new Vector3(startTimerScaleX*(curTimerValue/timerLen), timerSprite.scale.y, timerSprite.scale.z );
			}
		}
	}
	
	void LateUpdate()
	{
		// Renders at most once per frame however many updates arrived, and only in late mode.
		if( isRenderLateMode && isRender )
		{
			scoreboardCam.Render();
			isRender = false;
		}
	}
	
	public void UpdateWaitingStatus(List<GamePlayer> completedPlayers)
	{
		foreach(ScoreboardPlayer sp in playerDispList)
		{
			if( completedPlayers.Contains(sp.player) )
			{
				sp.HideLoading();
			}
			else
			{
				sp.ShowLoading();
			}
		}
	}
}
