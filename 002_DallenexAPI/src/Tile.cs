/*
 * Represents one selectable board tile with two UV-animated meshes: the icon mesh shows the
 * current bonus and the side mesh shows a TileSideType colour. Both are redrawn by offsetting UVs
 * from base coordinates captured once from the shared meshes, so each offset is absolute rather
 * than cumulative. Input presses call Select, which tells the Arena set by Init and raises
 * onSelected. Highlight, Reset and the flash methods change the side colour, keeping a previous
 * value so it can be restored.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class Tile : MonoBehaviour
{	
	public event Action onSelected;

	public BonusInfo oldBonus;
	public BonusInfo bonus;
	public MeshFilter iconMeshFilter;
	public MeshFilter sideMeshFilter;
	public InputElement inputElement;
	
	protected Mesh iconMesh;
	protected Mesh sideMesh;
	
	/// <summary>
	/// Base UVs are captured from the first tile to start and reused by every tile, so all tiles
	/// must share the same mesh layout.
	/// </summary>
	static Vector2[] iconUVs;
	static Vector2[] sideUVs;
	
	TileSideType curSideCol;
	TileSideType previousSideCol;
	
	Arena arena;
	protected Move pos;
	public float tempWeight = 0;
	public int selectMode = 0;
	// Use this for initialization
	void Start () 
	{
		iconMesh = iconMeshFilter.mesh;
		sideMesh = sideMeshFilter.mesh;
		
		// store iconUVs
		if(iconUVs==null){
			iconUVs = (Vector2[])iconMeshFilter.sharedMesh.uv.Clone();
		}
		
		// store sideUVs
		if(sideUVs==null){
			sideUVs = (Vector2[])sideMeshFilter.sharedMesh.uv.Clone();
		}
		
		UpdateTile(null);
		
		if(inputElement != null)
		{
			inputElement.inputAction += OnInputAction;
		}
		
		DisableSelection();
	}
	
	void OnDestroy()
	{
		if(inputElement != null)
		{
			inputElement.inputAction -= OnInputAction;
		}
	}
	
	void OnInputAction(InputElement target, InputElement.InputAction action, IInput input)
	{
		if(action == InputElement.InputAction.DOWN && target == inputElement)
		{
			Select();
		}	
	}
	
	public void Init(Arena arena, Move pos)
	{
		this.arena = arena;
		this.pos = pos;
	}
	
	public void Select()
	{
		arena.SetSelectedTile(this, true);
		
		if(onSelected!=null)
		{
			onSelected();
		}
	}
	
	public void EnableSelection(bool isEnable)
	{
		inputElement.enabled = isEnable;
		UpdateSide(TileSideType.SELECTABLE);
	}
	
	public void DisableSelection()
	{
		if(inputElement != null){
			inputElement.enabled = false;
		}	
		UpdateSide(TileSideType.DEFAULT);
	}
	
	
	void ScaleMesh()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector3[] vertices = mesh.vertices;
		
		for (int i = 0; i < vertices.Length; i++) {
			vertices[i].Scale(new Vector3(1.5f, 1.5f, 1.5f));
		}
		
		mesh.vertices = vertices;
		
	}
	
	public void UpdateTile(BonusInfo bonus)
	{	
		this.bonus = bonus;
		Refresh();
	}
	
	public virtual void Refresh()
	{
		float offsetX = 0;
		// With no bonus the icon UVs are offset by one full unit vertically.
		float offsetY = 1;
		
		if( bonus != null )
		{
			offsetX = bonus.tileOffsetX;
			offsetY = bonus.tileOffsetY;
		}
		
		// get the current mesh uv coords
        Vector2[] meshUvs = iconMesh.uv;

        for(int i=0; i< meshUvs.Length; i++){
         	Vector2 uv = meshUvs[i];
         	uv.x = iconUVs[i].x + offsetX;
			uv.y = iconUVs[i].y + offsetY;
			meshUvs[i]= uv;
        }
		
        // set the new uv coords to the mesh
        iconMesh.uv = meshUvs;		
	}
	
	public void UpdateSide(TileSideType col)
	{	
		// Skips the UV rewrite when the colour is unchanged.
		if( col != curSideCol )
		{
			curSideCol = col;
			RefreshSides();
		}
	}
	
	protected virtual void RefreshSides()
	{
		// get offset for side
		float offsetX = ((int)curSideCol%3 / 3f);
		float offsetY = 1f - Mathf.Floor((int)curSideCol/3f)/2f;
		

		
		// get the current mesh uv coords
        Vector2[] meshUvs = sideMesh.uv;

        for(int i=0; i< meshUvs.Length; i++){
         	Vector2 uv = meshUvs[i];
         	uv.x = sideUVs[i].x + offsetX;
			uv.y = sideUVs[i].y + offsetY;
			meshUvs[i]= uv;
        }
		
        // set the new uv coords to the mesh
        sideMesh.uv = meshUvs;
	}
	
	public void Reset()
	{
		// Keeps the cleared bonus so RestoreOldBonus can bring it back.
		oldBonus = bonus;
		//reset bonus
		bonus = null;
		Refresh();
		
		//reset uvs
		curSideCol = TileSideType.DEFAULT;
		RefreshSides();
	}
	
	public void RestoreOldBonus()
	{
		bonus = oldBonus;
		Refresh();
	}
	
	public void Highlight(TileSideType newSideCol)
	{
		// Only one level of history is kept; a second Highlight overwrites it.
		previousSideCol = curSideCol;
		UpdateSide(newSideCol);	
	}
	
	public void RestorePreviousHighlight()
	{
		UpdateSide(previousSideCol);
	}
	
	public Move GetPos()
	{
		return pos;
	}
	
	public IEnumerator FlashTraining()
	{
		int count = 0;
		// Alternates CHAOS and CLEAR every half second until input is disabled.
		while(inputElement.enabled)
		{
			curSideCol = (count%2==0 ? TileSideType.CHAOS : TileSideType.CLEAR);
			RefreshSides();
			count++;
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	public void Flash2(int count)
	{
		// Even counts show SELECTABLE_PRIMED, odd counts the high variant.
		curSideCol = (count%2==0 ? TileSideType.SELECTABLE_PRIMED : TileSideType.SELECTABLE_PRIMED_HIGH);
		RefreshSides();
	}
	public void ResetFlash2()
	{
		curSideCol = TileSideType.SELECTABLE;
		RefreshSides();
	} 
}
