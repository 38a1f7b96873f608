/*
 * Fills one scoreboard row for a GamePlayer: SetPlayer writes the name, rank icon and health bar
 * and builds a copy of the character's floating head with its head-mounted addons, returning that
 * head to the caller. Afterwards the row reacts to the player's death and to bonus refreshes, and
 * posts OnScoreboardPlayerUpdated so the scoreboard redraws. Loading icons mark players still
 * awaited.
 */
using UnityEngine;

public class ScoreboardPlayer : MonoBehaviour 
{
	//references
	public HealthIndicator healthBar;
	public tk2dTextMesh nameLabel;
	public tk2dSprite rankIcon;
	public ScoreboardPlayerBonusIcon[] bonusIcons = new ScoreboardPlayerBonusIcon[3];
	
	public GameObject loadingIcon;
	
	public GamePlayer player;
	
	GameObject head;
	
	// Use this for initialization
	void Start () 
	{
		loadingIcon.SetActive(false);
		for(int i=0; i<bonusIcons.Length; ++i)
		{
			bonusIcons[i].gameObject.SetActive(false);
		}
		// Relies on SetPlayer having assigned player before Start runs.
		Messenger<int>.postMessage(GameMessageType.OnScoreboardPlayerUpdated, player.playerId);
	}
	
	public GameObject SetPlayer(GamePlayer player)
	{
		this.player = player;
		this.player.die += OnPlayerDeath;
		
		if( player.isMe && player.isGuest )
		{
			nameLabel.text = "YOU";
		}
		else
		{
			string nameVal = player.presName;
			// Names are cut to 12 characters before being upper-cased.
			if (nameVal.Length > 12)
			{
				nameVal = nameVal.Substring(0,12);
			}
			nameLabel.text = nameVal.ToUpper();
		}
		nameLabel.Commit();
		
		rankIcon.gameObject.SetActive(!player.isGuest);
		if(!player.isGuest)
		{
			rankIcon.spriteId = rankIcon.GetSpriteIdByName("Rank_"+player.rank.id);
		}
		
		Vector3 iconPos = rankIcon.gameObject.transform.localPosition;
		// Shorter names push the rank icon further left: a 5-character name gives -0.63 - 7/2.8 =
		// -3.13.
		iconPos.x = -0.63f -(12-nameLabel.text.Length)/2.8f;
		rankIcon.gameObject.transform.localPosition = iconPos;
		
		Bounds labelBounds = nameLabel.gameObject.GetComponentInChildren<MeshFilter>().mesh.bounds;
		
		healthBar.SetPlayer(player);
		healthBar.SetHealthBar(nameLabel.gameObject.transform.localPosition.x, labelBounds.size.x);
		
		//create headprefab
		
		head = Instantiate(player.character.floatingHead) as GameObject;
		//SET ADDONS
		for(int i = 0; i < player.character.mainOutfit.addons.Count; i++)
		{
			AddonItem addon = player.character.mainOutfit.addons[i];
			
			// Only real addons (id not -1) attached to the head are copied; each goes on the
			// Scoreboard layer and shares the body material.
			if(addon.id != -1 && addon.parentNode == BodyPart.HEAD)
			{
				GameObject addonObject = Instantiate(addon.prefab) as GameObject;
				
				//remap layer
	    		addonObject.layer = LayerMask.NameToLayer("Scoreboard");
				
				addonObject.transform.parent = head.transform;
				addonObject.transform.localPosition = Vector3.zero;
				addonObject.transform.localRotation = Quaternion.identity;
				addonObject.transform.localScale = Vector3.one;
				
				addonObject.renderer.sharedMaterial = player.character.mainBody.renderer.sharedMaterial;
			}
		}

		MonkeyFace face = head.GetComponent<MonkeyFace>();
		face.ToggleEyes(player.character.face.leftEye.target.activeInHierarchy);
		face.ToggleMouth( player.character.face.mouth.target.activeInHierarchy);
		
		head.renderer.sharedMaterial = player.character.mainBody.renderer.sharedMaterial;
		
		head.transform.parent = transform;
		// The head takes the prefab's world position and rotation as local values under this row.
		head.transform.localPosition = player.character.floatingHead.transform.position;
		head.transform.localRotation = player.character.floatingHead.transform.rotation;
		
		return head;
	}
	
	void OnDestroy()
	{
		if( player != null )
		{
			player.die -= OnPlayerDeath;
		}
	}
	
	void OnPlayerDeath(GamePlayer deadPlayer)
	{
		nameLabel.color = new Color(0.8f,0.8f,0.8f);
		nameLabel.useGradient = false;
		nameLabel.Commit();
		healthBar.Remove();
		
		// Posting the update lets the scoreboard re-render the greyed row without its head.
		Destroy(head);
		
		Messenger<int>.postMessage(GameMessageType.OnScoreboardPlayerUpdated, deadPlayer.playerId);
	}
	
	public void UpdateBonuses()
	{
		//refresh bonuses
		int length = player.bonusList.Length;
		int number = 0;
		// Fills icons in bonusList order, skipping empty entries, and stops after three since only
		// three icons exist.
		for(int i=0; i<length; ++i)
		{
			TurnBonus bonus = player.bonusList[i];
			if( bonus != null )
			{
				ScoreboardPlayerBonusIcon icon = bonusIcons[number];
				icon.gameObject.SetActive(true);
				icon.UpdateBonus(bonus);
				
				number++;
				if(number>2)
				{
					break;
				}
			}
		}
		
		//clear remaining
		
		for(int i=number; i<3; ++i)
		{
			ScoreboardPlayerBonusIcon icon = bonusIcons[i];
			icon.gameObject.SetActive(false);
		}
		
		if( head != null )
		{
			Vector3 pos = head.transform.localPosition;
			// The head shifts right to -4.4 when any bonus icon is showing, otherwise it sits at
			// -6.4.
			if( number > 0 )
			{
				pos.x = -4.4f;
			}
			else
			{
				pos.x = -6.4f;
			}
			head.transform.localPosition = pos;
		}
		
	}

	//waiting stuff
	public void ShowLoading()
	{
		loadingIcon.SetActive(true);
	}
	
	public void HideLoading()
	{
		loadingIcon.SetActive(false);
	}
}
