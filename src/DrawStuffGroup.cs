using UnityEngine;

/// <summary>
/// Pushes one draw flag down to every drawable under this transform.
/// </summary>
public class DrawStuffGroup : MonoBehaviour
{
	public bool draw = true;
	
	private bool lastDraw = true;
	
	void Start()
	{
		SetDrawable(draw);
	
	}
	
	void Update()
	{
		// Only acts when draw changes, so it is one tree walk per change, not per frame.
		if (lastDraw != draw)
		{
			SetDrawable(draw);
		}
		
		lastDraw = draw;
	}
	
	//TOGGLE VISIBYL
	void SetDrawable(bool drawnow)
	{
		draw = drawnow;
		SetChildren(transform);
	}
	
	/// <summary>
	/// Sets the flag on this node, then recurses through every child at any depth.
	/// </summary>
	void SetChildren(Transform transy)
	{
		if (transy.GetComponent<DrawSelf>() != null)
		{
			transy.GetComponent<DrawSelf>().draw = draw;
		}
		if (transy.GetComponent<DrawRect>()!= null)
		{
			transy.GetComponent<DrawRect>().draw = draw;
		}
		if (transy.GetComponent<VectorText>() != null)
		{
			transy.GetComponent<VectorText>().draw = draw;
		}
		if (transy.GetComponent<CollectionDraw>() != null)
		{
			transy.GetComponent<CollectionDraw>().draw = draw;
		}
		
		//this is the important bit, try to find children of this GameObject
		foreach(Transform t in transy)
        {
			
			//keep going down the tree until no children
			SetChildren(t);	
		}
	}
}
