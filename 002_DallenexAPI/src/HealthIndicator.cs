/*
 * Health bar that shrinks and shifts from green through yellow to red as a player's health falls.
 * SetPlayer subscribes to the player's health events, and OnDestroy unsubscribes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HealthIndicator : MonoBehaviour {
	private GamePlayer gamePlayer;
	private float startScaleX;
	
	public tk2dSprite bgBarSprite;
	public tk2dSprite barSprite;

	private void Awake()
	{
		if (barSprite != null) {
			// The full-health width, cached before any health update scales the bar.
			startScaleX = barSprite.scale.x;
		}
	}
	
	private IEnumerator Start () {
		// The below is required for fixing a timing issue where this 'HealthIndicator' script starts before the PowerUpPod sets the 'gamePlayer' variable.
		OnUpdateHealth(100);
		if (bgBarSprite != null) {
			// Health was just drawn at 100, so the background copies the full-size bar scale.
			bgBarSprite.scale = barSprite.scale;
			Vector3 pos = barSprite.gameObject.transform.localPosition;
			pos.z -= 0.2f; // always show at the back, to simplify
			bgBarSprite.gameObject.transform.localPosition = pos;
		}
		if(gamePlayer != null ) {
			OnUpdateHealth(gamePlayer.health);
		}else {
			OnUpdateHealth(100);
		}
		yield return new WaitForSeconds(0.1f);
	}
	
	public void Remove()
	{
		Destroy(bgBarSprite.gameObject);
		Destroy(gameObject);
	}
	
	public void SetPlayer( GamePlayer gamePlayer )
	{
		this.gamePlayer = gamePlayer;
		gamePlayer.updateHealth += OnUpdateHealth;
		OnUpdateHealth(gamePlayer.health);
	}

	public void SetHealthBar(float nameX, float sizeX)
	{
	}

	public void SetHealthBarAsChild(float nameX, float sizeX)
	{
	}
	
	
	private void OnDestroy()
	{
		if (gamePlayer != null)
			gamePlayer.updateHealth -= OnUpdateHealth;
	}
	
	private void OnUpdateHealth(int health)
	{
		float colorR = 1f;
		if (health > 60) {
			// Example: health 100 gives red 1 - 50/60 ≈ 0.17, and 80 gives 0.5; 60 or less keeps
			// full red.
			colorR = 1f - (health-50) / 60f;
		}
		float colorG = 1f;
		if (health < 50) {
			// Below 50, green equals health/50, so 25 gives 0.5.
			colorG = 1f - (50 - health) / 50f;
		}
		if (barSprite != null) {
			barSprite.color = new Color(colorR, colorG, 0f, 1f);
			// The width is the health percentage of the full width, so 40 gives 40%.
			barSprite.scale = new Vector3(startScaleX * (health/100f), barSprite.scale.y, barSprite.scale.z);
		}
	}
}
