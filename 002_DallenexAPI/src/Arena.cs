/*
 * Builds and drives a 13×6 tile board. Row 0 is a preview row of incoming bonuses, and rows 1–5
 * are playable tiles. Each board step shifts every bonus down one row and fills row 0 from
 * newRowTileIds, which comes from a local random roll or from the server. The Prepare methods arm
 * a one-shot flag that MoveTilesDown consumes. Opening rows are built in initTileIds by the
 * training, local or server setters, then fed in through MoveInitTiles or ApplyInitTiles.
 * Selection is kept in curSelectedTile, changed by highlighting, by axis input in Update, or by
 * clicks raising onSelectTile. A separate overhead camera is tweened in and out.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Arena: MonoBehaviour {
	private static Arena instance;

	public GameObject tile;
	public GameObject previewTile;
	
	public GameObject enemyGameObject;
	public GameObject playerGameObject;
	public Transform[] portholes;
	
	public AudioClip moveTilesSound;
	public Camera tileSelectCam;
	
	private Vector3 tileSelectPos;
	private Vector3 tileSelectRot;
	private bool isTileSelectionAvailable;
	
	/// <summary>
	/// tiles, newRowTileIds and initTileIds are sized 13×6, so these must not exceed 13 and 6.
	/// </summary>
	public int boardWidth = 13;	
	public int boardHeight = 6;
	
	[HideInInspector]
	public Tile[,] tiles = new Tile[13,6];
	
	private Tile curSelectedTile;
	private bool isMoveNext;
	private int[] newRowTileIds = new int[13];
	private int[,] initTileIds = new int[13,6];
	
	private Vector2 direction;
	private Vector2 newDirection;
	private DirectionChange directionChange;

	public event Action<Tile> onSelectTile;

	public static Arena GetInstance()	{
		if(instance == null)		{
			GameObject container = Instantiate(Resources.Load("Arena")) as GameObject;
			instance = container.GetComponent<Arena>();
		}
		
		return instance;	
	}
	
	void Awake()	{
		if(instance == null){
			instance = this;	
		}
		
		tileSelectPos = tileSelectCam.transform.position;
		tileSelectRot = tileSelectCam.transform.rotation.eulerAngles;
	}
	
	void OnDestroy() {
		instance = null;
	}
	
	void Start() {
		DrawTiles();
	}
	
	[ContextMenu ("DrawTiles")]
	public void DrawTiles() {
		float tileScale = 0.87f;
		float startOffsetX = 1.51f;
		float x = 1.5f;
		float y = 1.5f;
		GameObject newTile;
		
		for(int i=0; i<boardWidth; i++){
			// Preview tiles sit on a line with no scale, x = -i*1.51+0.083, so i=0 is at 0.083 and
			// i=12 is at -18.037.
			newTile = (GameObject)Instantiate(previewTile, new Vector3((-i*startOffsetX)+0.083f, 0f, 0f), Quaternion.Euler (270, 0, 0));	
			// DrawTiles can also run in the editor from the context menu; there the tiles are
			// marked static for batching.
			if(!Application.isPlaying){
				
				newTile.isStatic = true;
				Transform[] transforms = newTile.GetComponentsInChildren<Transform>();
				for(int j=0; j<transforms.Length; j++){
					transforms[j].gameObject.isStatic = true;
				}
			}
			newTile.transform.parent = gameObject.transform;
			tiles[i, 0] = newTile.GetComponent<Tile>();
			tiles[i, 0].Init(this, new Move(i,0));
		}
		
		int selectMode = 1;
		
		for(int i=0; i<boardWidth; i++){
			for(int j=1; j<boardHeight; j++){
				// Tiles are centred on the origin: i=0 gives x=9, i=6 gives 0, i=12 gives -9, and
				// j=1..5 gives z from -3 to 3. Both random bounds are 0, so the extra rotation is
				// always 0.
				newTile = (GameObject)Instantiate(tile, new Vector3(-(i-6)*x, 0.07f, (j-3)*y), Quaternion.Euler (270, 0, 0 + UnityEngine.Random.Range(0, 0) * 90));	
				if(!Application.isPlaying){
					newTile.isStatic = true;
					Transform[] transforms = newTile.GetComponentsInChildren<Transform>();
					for(int k=0; k<transforms.Length; k++){
						transforms[k].gameObject.isStatic = true;
					}
				}
				newTile.transform.localScale = new Vector3(tileScale, tileScale, tileScale);
				newTile.transform.parent = gameObject.transform;
				tiles[i, j] = newTile.GetComponent<Tile>();		
				
				tiles[i,j].selectMode = selectMode;
				tiles[i, j].Init(this, new Move(i,j));
			}
		}
	}
	
	public BonusInfo[] GenerateTopRow(){
		BonusInfo[] bonusList = new BonusInfo[boardWidth];
		
		for(int i=0; i<boardWidth; i++){
			Tile tile = tiles[i, 0];
			SetRandomBonus(tile);
			bonusList[i] = tile.bonus;
		}
		
		return bonusList;
	}
	
	public void SetRandomBonus(Tile tile){
		tile.bonus = BonusManager.GetInstance().GenerateRandomBonus();
	}
	
	//this is used for local games 
	public void PrepareToMoveTilesDownLocal(){		
		
		isMoveNext = true;
		
		for(int i=0; i<boardWidth; i++){
			newRowTileIds[i] = BonusManager.GetInstance().GenerateRandomBonus().id;
		}
	}
	
	public void PrepareToMoveTilesDown(int[] tileIds){
		isMoveNext = true;
		
		newRowTileIds = tileIds;
	}
	
	public void SetSelectedTile(Tile tile, bool isManual) {
		
		// The previous tile reverts to selectable before the new one is marked. onSelectTile fires
		// only for manual picks.
		if(curSelectedTile != null){
			curSelectedTile.UpdateSide(TileSideType.SELECTABLE);
		}
		
		tile.UpdateSide(TileSideType.SELECTED);
		
		if(onSelectTile != null && isManual){
			onSelectTile(tile);	
		}
		
		curSelectedTile = tile;
	}

	public List<Tile> HighlightSelectableTiles(int x, int y, int range, bool isEnable) {
		
		isTileSelectionAvailable = isEnable;
		
		// Because this is set first, SetSelectedTile below resets the centre tile and then
		// re-marks it selected.
		curSelectedTile = tiles[x,y];
		
		List<Tile> tilesInRange = new List<Tile>();
		
		// Covers a square of side 2*range+1 clipped to the board, with row 0 excluded. x=0, y=1,
		// range=1 yields four tiles: columns 0–1, rows 1–2.
		for(int i=(-range); i<=range; i++){
			for(int j=(-range); j<=range; j++){						
				int newX = x + i;
				int newY = y + j;
				
				if(newX >= 0 && newX < boardWidth && newY >= 1 && newY < boardHeight){
					tiles[newX, newY].EnableSelection(isEnable);
					tilesInRange.Add(tiles[newX, newY]);
				}
			}
		}
		
		if(isEnable){
			SetSelectedTile(tiles[x, y], false);	
		}
		
		return tilesInRange;
	}
	
	public void DisableAllTiles(bool leaveSelected) {
		for(int x=0; x<boardWidth; x++){
			for(int y=1; y<boardHeight; y++){
				if(!leaveSelected || tiles[x,y] != curSelectedTile){
					tiles[x,y].DisableSelection();
				}
			}
		}
	}
	
	public Tile GetSelectedTile(){
		return curSelectedTile;
	}
	
	public void SetInitTrainingTiles()
	{
		SetInitTrainingRandomTiles();
		
		initTileIds[3,1] = 12;
	}
	
	public void SetInitTrainingRandomTiles()
	{
		for(int i=0; i<boardWidth; i++){
		
			// Only rows 0–2 of initTileIds are filled.
			for(int j=0; j<3; j++){
				// randNum is 0–99. Values 0–24 give id 6 (25%), 25–44 give 7 (20%), 45–59 give 1
				// (15%), 60–69 give 12 (10%), and the other 30% stay 0.
				int randNum = UnityEngine.Random.Range(0, 100);
				int id = 0;
				
				if(randNum < 25){
					id = 6;
				}else if(randNum < 45){
					id = 7;
				}else if(randNum < 60){
					id = 1;
				}else if(randNum < 70){
					id = 12;
				}
				
				initTileIds[i,j] = id;
			}
		}
	}
	
	public void SetInitLocalTiles()
	{
		// Bonus 15 is disabled and frequencies recomputed only around the opening fill, then
		// restored for normal play.
		BonusManager.GetInstance().GetBonusById(15).Disable();
		BonusManager.GetInstance().UpdateFrequencies();
		
		for(int i=0; i<boardWidth; i++){
		
			for(int j=0; j<3; j++){
				initTileIds[i,j] = BonusManager.GetInstance().GenerateRandomBonus().id;
			}
		}
		
		BonusManager.GetInstance().GetBonusById(15).Enable();
		BonusManager.GetInstance().UpdateFrequencies();
	}
	
	public void SetInitServerTiles(int[] tileIds)
	{
		for(int i=0; i<tileIds.Length; i++){
			// Row-major mapping: i=27 gives x=1, y=2. Integer division already floors.
			int x = i%boardWidth;
			int y = Mathf.FloorToInt(i/boardWidth);
			
			initTileIds[x,y] = tileIds[i];
		}
	}
	
	public void MoveInitTiles(int rowId)
	{
		for(int i=0; i<boardWidth; i++){
			newRowTileIds[i] = initTileIds[i,rowId];
		}
		
		// Shifts at once without checking or clearing isMoveNext.
		MoveTilesDown2();
	}
	
	public void ApplyInitTiles(int rowCount)
	{
		for(int i=0; i<boardWidth; i++){
			for(int j=0; j<boardHeight; j++){
				tiles[i,j].Reset();
				
				if(j < rowCount){
					// Rows are fed in reverse: with rowCount 2, row 0 gets init row 2 and row 1
					// gets init row 1. Init row 0 is never read here.
					tiles[i,j].UpdateTile(BonusManager.GetInstance().GetBonusById(initTileIds[i, rowCount-j]));
				}
			}
		}
	}
	
	
	public void UpdateAllTiles(int[] tileIds){
		
		for(int i=0; i<tileIds.Length; i++){
			int x = i%boardWidth;
			int y = Mathf.FloorToInt(i/boardWidth);
			
			tiles[x,y].UpdateTile(BonusManager.GetInstance().GetBonusById(tileIds[i]));
		}
	}
	
	public void MoveTilesDown() {
		// Runs only once per Prepare call; a second call with no new Prepare does nothing.
		if(isMoveNext){
			isMoveNext = false;

			MoveTilesDown2();
		}
	}
	
	public void MoveTilesDown2(){
		
		// Uses the component's AudioSource.
		audio.clip = moveTilesSound;
		audio.Play();
		
		for(int i=0; i<boardWidth; i++){
			// Walking from the bottom up copies each row from one not yet overwritten. Top-down
			// would copy row 0 into every row.
			for(int j=boardHeight-1; j>0; j--){
				tiles[i,j].bonus = tiles[i,j-1].bonus;
			}
		}	
		
		// Loops over the array length, which for PrepareToMoveTilesDown is whatever the server
		// sent.
		for(int i=0; i<newRowTileIds.Length; i++){
			tiles[i, 0].UpdateTile(BonusManager.GetInstance().GetBonusById(newRowTileIds[i]));
		}
		
		// Shifted rows only had their bonus field assigned, so every tile is refreshed to show it.
		for(int i=0; i<boardWidth; i++){
			for(int j=0; j<boardHeight; j++){
				tiles[i, j].Refresh();
			}
		}
	}
	
	public Vector2 GetTilePosition(int x, int y)
	{
		Tile tile = tiles[x,y];
		return new Vector2(tile.transform.position.x, tile.transform.position.z);
	}
	
	public bool ToggleOverheadCam() {
		return ToggleOverheadCam(!tileSelectCam.gameObject.activeSelf);
	}
	
	public bool ToggleOverheadCam(bool isOn) {
		if(isOn){
			if(!tileSelectCam.gameObject.activeSelf){
				tileSelectCam.gameObject.SetActive(true);
				
				int x = GamePlayer.me.x;
				int y = GamePlayer.me.y;
				
				// Clamping keeps the camera target off the board edges. Only the tile's x is
				// applied to the camera position.
				x = Mathf.Clamp(x, 2, 11);
				y = Mathf.Clamp(y, 2, 3);
				
				Vector2 pos = GetTilePosition(x, y);
				
				Vector3 newPos = tileSelectPos;
				
				newPos.x = pos.x;
				
				iTween.MoveTo(tileSelectCam.gameObject, iTween.Hash("time", 0.4f, "position", newPos, "easetype", iTween.EaseType.easeInOutCubic));
				iTween.RotateTo(tileSelectCam.gameObject, iTween.Hash("time", 0.4f, "rotation", tileSelectRot, "easetype", iTween.EaseType.easeInOutCubic));
			
				CameraManager.GetInstance().DisableMainCamera();
			}
		}else{
			// Turning off only starts the tween back to the main camera. The camera stays active
			// until OnFinZoomOut, so the value returned right after this call still sees it
			// active.
			if(tileSelectCam.gameObject != null && tileSelectCam.gameObject.activeInHierarchy){
				Vector3 targetPos = CameraManager.GetInstance().mainGameCam.transform.position;
				Vector3 targetRot = CameraManager.GetInstance().mainGameCam.transform.rotation.eulerAngles;
				
				iTween.MoveTo(tileSelectCam.gameObject, iTween.Hash("time", 0.4f, "position", targetPos, "easetype", iTween.EaseType.easeInOutCubic));
				// iTween calls OnFinZoomOut by name on this object, so renaming that method breaks
				// the zoom-out.
				iTween.RotateTo(tileSelectCam.gameObject, iTween.Hash("time", 0.4f, "rotation", targetRot, "easetype", iTween.EaseType.easeInOutCubic, "oncomplete",  "OnFinZoomOut", "oncompletetarget", gameObject));
			}
		}
		
		if(tileSelectCam.gameObject == null)
		{
			return false;
		}
		
		return !tileSelectCam.gameObject.activeInHierarchy;
	}
	
	public void OnFinZoomOut(){
		tileSelectCam.gameObject.SetActive(false);
		CameraManager.GetInstance().EnableMainCamera();
	}
	
	public void ResetOverheadCam(){
		tileSelectCam.gameObject.transform.position = CameraManager.GetInstance().mainGameCam.transform.position;
		tileSelectCam.gameObject.transform.rotation = CameraManager.GetInstance().mainGameCam.transform.rotation;
	}
	
	void Update() {
		if(isTileSelectionAvailable){
			direction.x = Input.GetAxis("Horizontal");
			direction.y = Input.GetAxis("Vertical");
			
			// A direction registers only when an axis value differs from the last stored one and
			// is non-zero. x is checked first, so if both axes change in one frame, only x counts.
			if(direction.x != newDirection.x){
				newDirection.x = direction.x;
				
				if(direction.x != 0){
					directionChange = direction.x > 0 ? DirectionChange.RIGHT : DirectionChange.LEFT;	
				}
			}else if(direction.y != newDirection.y){
				newDirection.y = direction.y;
				
				if(direction.y != 0){					
					directionChange = direction.y > 0 ? DirectionChange.UP : DirectionChange.DOWN;				
				}
			}
			
			if(directionChange != DirectionChange.NONE){
				Move newMove = new Move(curSelectedTile.GetPos().x, curSelectedTile.GetPos().y);
				
				Debug.Log ("---directionChange:"+directionChange);
				
				switch(directionChange){
					case DirectionChange.LEFT:
						newMove.x--;
						break;
					case DirectionChange.RIGHT:
						newMove.x++;
						break;
					case DirectionChange.UP:
						// Up lowers the row index, toward the preview row. The bounds check below
						// keeps the move within rows 1 and up.
						newMove.y--;
						break;
					case DirectionChange.DOWN:
						newMove.y++;
						break;
				}
				
				if(newMove.x >= 0 && newMove.x < boardWidth && newMove.y >= 1 && newMove.y < boardHeight){
					Tile newTile = tiles[newMove.x, newMove.y];
					
					Debug.Log ("---newTile.inputElement.enabled:"+newTile.inputElement.enabled);
					// Moves onto tiles whose input is disabled, such as those outside the
					// highlighted range, are ignored.
					if(newTile.inputElement.enabled){
						newTile.Select();	
					}
				}
				
				directionChange = DirectionChange.NONE;
			}
		}
	}
}
