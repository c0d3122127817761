using UnityEngine;

/// <summary>
/// Each frame, keeps one transform 0.9 units below another; it runs only while both transforms are
/// set.
/// </summary>
public class TransformFollower : MonoBehaviour {

	[SerializeField] private Transform _leadTransform;
	[SerializeField] private Transform _followTransform;

	public Transform LeadTransform {
		get { return _leadTransform; }
		set 
		{ 
			_leadTransform = value; 
			// Re-checked on every assignment, so clearing either transform turns Update off.
			UpdateEnabled();
		}
	}

	public Transform FollowTransform {
		get { return _followTransform; }
		set 
		{ 
			_followTransform = value; 
			UpdateEnabled();
		}
	}


	private void Start () 
	{
		UpdateEnabled();
	}
	
	// Update is called once per frame
	private void Update () 
	{
		// Since it's an offset, we want to subtract it to the position
		FollowTransform.position = LeadTransform.position + 0.9f * Vector3.down;
	}

	private void UpdateEnabled () 
	{
		enabled = (LeadTransform != null && FollowTransform != null);
	}
}
