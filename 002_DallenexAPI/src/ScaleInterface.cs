/*
 * Keeps UI elements pinned to nine screen anchors (the corners, the edge centers and the center)
 * as the resolution changes. Awake puts each child InterfaceAlignment under an anchor object for
 * its alignment, creating that anchor on first use, and keeps only the highest-depth camera tagged
 * UICamera. Each frame, Update compares the screen size with the last one seen. On a change, it
 * moves the camera and the anchors to positions derived from the new width and height, and can
 * optionally scale the anchors. Positions use one world unit per 10 pixels, with the top-left
 * anchor at the origin and y decreasing downward.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Create an basic environment for contained UI elements to recalculate positions for resolution changes, while supporting landscape, portrait and any amount of aspect ratio that we need. 
/// </summary>

public class ScaleInterface : MonoBehaviour 
{
	
	public Camera cam;
	
	/// <summary>
	/// The reference resolution in pixels. Awake copies it into originalDimensions, the baseline
	/// that all scale factors are measured against.
	/// </summary>
	public Dimensions dimensions = new Dimensions( 480, 320 );
	
	public bool scaleChildren = false;
	
	Dimensions originalDimensions;
	
	Transform topLeft;
	Transform topRight;
	Transform bottomLeft;
	Transform bottomRight;
	Transform centerLoc;
	Transform leftCenter;
	Transform rightCenter;
	Transform topCenter;
	Transform bottomCenter;
	
	int lastWidth;
	int lastHeight;
	/// <summary>
	/// Counts the anchors created. Update does nothing while it is zero, so an instance with no
	/// aligned children never moves the camera.
	/// </summary>
	int anchorCount;
	

	void Awake() 
	{
		originalDimensions = new Dimensions( dimensions.width, dimensions.height );
		
		InterfaceAlignment[] alignments = GetComponentsInChildren<InterfaceAlignment>();
		foreach ( InterfaceAlignment alignment in alignments ) 
		{
			AddInterfaceGameObject( alignment.transform, alignment.scaleAlignment );
		}
		
		GameObject[] uiCameraObjs = GameObject.FindGameObjectsWithTag("UICamera");
		// With two or more UICamera-tagged objects, the cameras are sorted by descending depth,
		// the highest is kept as cam and the rest are destroyed. With fewer than two, cam keeps
		// its assigned value.
		if( uiCameraObjs.Length >=2)
		{
			List<Camera> uiCameras = new List<Camera>();
			for(int i=0;i<uiCameraObjs.Length;i++)
			{
				uiCameras.Add(uiCameraObjs[i].GetComponent<Camera>());
			}
			
			uiCameras.Sort(delegate(Camera c1, Camera c2){	                     
                    return c2.depth.CompareTo(c1.depth);   
                }
            );
			
			cam = uiCameras[0];
			
			for(int i=1;i<uiCameras.Count;i++)
			{
				Debug.Log ("---Destroy this:" + uiCameras[i].gameObject);
				Destroy(uiCameras[i].gameObject);
			}
		}
	}
	

	public virtual void AddInterfaceGameObject( Transform targTransform, ScaleAlignment scaleAlignment ) 
	{
		// An alignment value that matches no case leaves the transform under its current parent.
		switch( scaleAlignment ) 
		{
		case ScaleAlignment.TOP_LEFT:
			ParentToAnchor( targTransform, scaleAlignment, topLeft);
			break;
		case ScaleAlignment.TOP_CENTER:
			ParentToAnchor( targTransform, scaleAlignment, topCenter);
			break;
		case ScaleAlignment.TOP_RIGHT:
			ParentToAnchor( targTransform, scaleAlignment, topRight );
			break;
		case ScaleAlignment.RIGHT_CENTER:
			ParentToAnchor( targTransform, scaleAlignment, rightCenter);
			break;
		case ScaleAlignment.BOTTOM_RIGHT:
			ParentToAnchor( targTransform, scaleAlignment, bottomRight );
			break;
		case ScaleAlignment.BOTTOM_CENTER:
			ParentToAnchor( targTransform, scaleAlignment, bottomCenter );
			break;
		case ScaleAlignment.BOTTOM_LEFT:
			ParentToAnchor( targTransform, scaleAlignment, bottomLeft );
			break;
		case ScaleAlignment.LEFT_CENTER:
			ParentToAnchor( targTransform, scaleAlignment, leftCenter );
			break;
		case ScaleAlignment.CENTER:
			ParentToAnchor( targTransform, scaleAlignment, centerLoc );
			break;
		}
	}
	

	protected void ParentToAnchor( Transform targTransform, ScaleAlignment scaleAlignment, Transform anchor) 
	{
		// The anchor is a copy of the field passed in. A newly created anchor reaches the field
		// only through PositionAnchor, which assigns it, and later elements with the same
		// alignment then reuse it.
		if ( anchor == null) 
		{
			GameObject anchorObj = new GameObject( "UI_" + scaleAlignment );
			anchor = anchorObj.transform;
			
			anchorObj.transform.parent = this.transform;
			PositionAnchor( anchorObj.transform, scaleAlignment );
			anchorCount++;
		}
		targTransform.parent = anchor;
		// Sets the element's local x and y to its world offset from the anchor and keeps its old
		// local z. For example, an element at world x 30 under an anchor at world x 48 gets local
		// x -18.
		targTransform.localPosition = new Vector3(targTransform.position.x - anchor.position.x, targTransform.position.y - anchor.position.y, targTransform.localPosition.z );
	}
	
	protected virtual void PositionAnchor(Transform anchor, ScaleAlignment scaleAlignment ) 
	{
		switch( scaleAlignment ) 
		{
		    case ScaleAlignment.TOP_LEFT:
			    anchor.localPosition = new Vector3( 0, 0 );
				topLeft = anchor;
			    break;
		    case ScaleAlignment.TOP_CENTER:
			    // Initial placement uses the configured dimensions. For example, 480 by 320 puts
			    // top center at (24, 0) and bottom right at (48, -32).
			    anchor.localPosition = new Vector3( dimensions.width / 20f, 0 );
				topCenter = anchor;
			    break;	
		    case ScaleAlignment.TOP_RIGHT:
			    anchor.localPosition = new Vector3( dimensions.width / 10f, 0 );
				topRight = anchor;
			    break;	
		    case ScaleAlignment.RIGHT_CENTER:
			    anchor.localPosition = new Vector3( dimensions.width/ 10f, -dimensions.height / 20f );
				rightCenter = anchor;
			    break;	
		    case ScaleAlignment.BOTTOM_RIGHT:
			    anchor.localPosition = new Vector3( dimensions.width / 10f, -dimensions.height / 10f );
				bottomRight = anchor;
			    break;
		    case ScaleAlignment.BOTTOM_CENTER:
			    anchor.localPosition = new Vector3( dimensions.width / 20f, -dimensions.height / 10f );
				bottomCenter = anchor;
			    break;
		    case ScaleAlignment.BOTTOM_LEFT:
			    anchor.localPosition = new Vector3( 0, -dimensions.height / 10f );
				bottomLeft = anchor;
			    break;
		    case ScaleAlignment.LEFT_CENTER:
			    anchor.localPosition = new Vector3( 0, -dimensions.height / 20f );
				leftCenter = anchor;
			    break;
		    case ScaleAlignment.CENTER:
			    anchor.localPosition = new Vector3( dimensions.width / 20f, -dimensions.height / 20f );
				centerLoc = anchor;
			    break;	
		}
	}
	
	void Update()
	{
		int currentWidth = Screen.width;
		int currentHeight = Screen.height;
		// only execute if the anchorCount is set 
		if(anchorCount > 0)
		{
			// if resolution changed 
			if(lastHeight != currentHeight || lastWidth != currentWidth)
			{
				// lastWidth and lastHeight start at 0, so the first frame with anchors always runs
				// a pass. Storing the new size here makes later passes run once per resolution
				// change rather than every frame.
				lastHeight = currentHeight;
				lastWidth = currentWidth;
				
				UpdatePropotions(currentWidth, currentHeight);
			}
		}
	}
	
	public void EditorUpdate()
	{
		// Makes the configured dimensions both the baseline and the current size, so wFactor,
		// hFactor and scaleF all come out as 1.
		originalDimensions = dimensions;
		
		if(cam != null)
		{
			Debug.Log ("---cam:" + cam);
		}
		
		UpdatePropotions(dimensions.width, dimensions.height);
	}
	
	void UpdatePropotions(int w, int h)
	{
		float aspect = (float)(originalDimensions.width)/(float)(originalDimensions.height);
		float wFactor = (float)(w)/(float)(originalDimensions.width);	
		float hFactor = (float)(h)/(float)(originalDimensions.height);
		
		// scaleF averages the width and height ratios and is then divided by the aspect mismatch,
		// which is inverted when below 1 so it is always at least 1; any aspect change therefore
		// shrinks it. For example, going from 480 by 320 to 1024 by 768 gives wFactor 2.133 and
		// hFactor 2.4, an average of 2.267, a mismatch of 1.5 / 1.333 = 1.125, and a scaleF of
		// about 2.015.
		float scaleF = (wFactor + hFactor)/2;
		
		float currentAspect = (float)(w) / (float)(h);
		float apectScaleFactor = aspect/currentAspect;

		if(apectScaleFactor<1)
		{
			apectScaleFactor = 1/ apectScaleFactor;
		}
		
		scaleF /= apectScaleFactor;
		
		// position the camera at the center of the screen area
		cam.transform.localPosition = new Vector3( w / 20f, -h / 20f, cam.transform.localPosition.z );
		
		// Orthographic size is half the visible height in world units, so h/20 shows h/10 units
		// vertically and w/10 horizontally. With the camera at (w/20, -h/20), the view spans
		// exactly from the top-left anchor to the bottom-right one.
		cam.orthographicSize = h/20f;
		

		UpdateHolders(w, h, scaleF, wFactor, hFactor);
	}
	
	/// <summary>
	/// Repeats the layout from PositionAnchor but with the live width and height. Only anchors that
	/// already exist are moved.
	/// </summary>
	protected virtual void UpdateHolders(int w, int h, float scaleF, float wFactor, float hFactor)
	{
		if(topLeft != null)
		{
			topLeft.localPosition = new Vector3( 0, 0 );
		}
		if(topCenter != null)
		{
			topCenter.localPosition = new Vector3( w/20f, 0 );
		}
		if(topRight != null)
		{
			topRight.localPosition = new Vector3( w / 10f, 0 );
		}
		if(rightCenter != null)
		{
			rightCenter.localPosition = new Vector3( w / 10f, -h/20f );
		}
		if(bottomRight != null)
		{
			bottomRight.localPosition = new Vector3( w / 10f, -h / 10f );
		}
		if(bottomCenter != null)
		{
			bottomCenter.localPosition = new Vector3( w / 20f, -h / 10f );
		}
		if(bottomLeft != null)
		{
			bottomLeft.localPosition = new Vector3( 0, -h / 10f );
		}
		if(leftCenter != null)
		{
			leftCenter.localPosition = new Vector3( 0, -h / 20f );
		}
		if(centerLoc != null)
		{
			centerLoc.localPosition = new Vector3( w / 20f, -h / 20f );
		}
		
		// Corner and center anchors use the aspect-adjusted scaleF. Top and bottom centers use the
		// width ratio alone, and left and right centers use the height ratio alone.
		if(scaleChildren)
		{
			Vector3 scaleV = Vector3.one * scaleF;
			if(topLeft != null)
			{
				topLeft.localScale = scaleV;
			}
			if(topCenter != null)
			{
				topCenter.localScale = Vector3.one * wFactor;
			}
			if(topRight != null)
			{
				topRight.localScale = scaleV;
			}
			if(rightCenter != null)
			{
				rightCenter.localScale = Vector3.one * hFactor;
			}
			if(bottomRight != null)
			{
				bottomRight.localScale = scaleV;
			}
			if(bottomCenter != null)
			{
				bottomCenter.localScale = Vector3.one * wFactor;
			}
			if(bottomLeft != null)
			{
				bottomLeft.localScale = scaleV;
			}
			if(leftCenter != null)
			{
				leftCenter.localScale = Vector3.one * hFactor;
			}
			if(centerLoc != null)
			{
				centerLoc.localScale = scaleV;
			}
		}
	}
	
	void OnDrawGizmos() 
	{
		if (!cam)
		{
            return;
		}
		
		int w = dimensions.width;
		int h = dimensions.height;
		
		// The gizmo box matches the area the camera covers at the reference resolution, a tenth of
		// the dimensions in world units, and is as deep as the camera's far clip distance.
		Vector3 gizmoSize = new Vector3(w/10, h/10, cam.farClipPlane);
		Vector3 pos = cam.transform.position; 
		
		Gizmos.color = new Color(0.3f, 0.1f, 0.1f, 1.0f);
		Gizmos.DrawWireCube(new Vector3(pos.x, pos.y, pos.z + 0.5f * cam.farClipPlane), gizmoSize);
		
	}
}
