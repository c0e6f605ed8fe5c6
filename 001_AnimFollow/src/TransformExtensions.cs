using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Look-ups below a transform by child name, inactive children included.
/// </summary>
public static class TransformExtensions
{
	/// <summary>
	/// First descendant with exactly this name, depth first; null when there is none.
	/// </summary>
	public static Transform SearchInChildren(this Transform _transform, string _name)
	{
		foreach (Transform child in _transform)
		{
			if (child.name == _name)
			{
				return child;
			}
			Transform found = child.SearchInChildren(_name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Direct children with exactly this name.
	/// </summary>
	public static List<Transform> SearchInAllFirstChildren(this Transform _transform, string _name)
	{
		List<Transform> children = new List<Transform>();
		foreach (Transform child in _transform)
		{
			if (child.name == _name)
			{
				children.Add(child);
			}
		}
		return children;
	}

	/// <summary>
	/// Every descendant whose name starts with the given text; a match is taken whole, its own
	/// children are not searched.
	/// </summary>
	public static List<GameObject> SearchAllChildrenStartsWithName(this Transform _transform, string _name)
	{
		List<GameObject> children = new List<GameObject>();
		foreach (Transform child in _transform)
		{
			if (child.name.StartsWith(_name))
			{
				children.Add(child.gameObject);
			}
			else
			{
				children.AddRange(child.SearchAllChildrenStartsWithName(_name));
			}
		}
		return children;
	}

	/// <summary>
	/// First descendant whose name starts with the given text, depth first; null when there is none.
	/// </summary>
	public static GameObject SearchInChildrenStartsWithName(this Transform _transform, string _name)
	{
		foreach (Transform child in _transform)
		{
			if (child.name.StartsWith(_name))
			{
				return child.gameObject;
			}
			GameObject found = child.SearchInChildrenStartsWithName(_name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
