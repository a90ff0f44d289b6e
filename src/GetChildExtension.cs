/*
 * Extension methods that return a Transform's direct children sorted by name, optionally filtered
 * to the children that carry a component given by its type name. The filtering methods build on
 * GetChildsByName, so the returned order is always alphabetical by name rather than hierarchy
 * order.
 */
using System.Linq;
using UnityEngine;

public static class GetChildExtension
{
	public static Transform GetChildByName(this Transform trans, int indexOrder)
	{
		Transform[] _trans 	= new Transform[trans.childCount];
		
		for(int i = 0; i < _trans.Length; i++)
		{
			_trans[i]	= trans.GetChild(i);
		}
		
		// OrderBy is stable, so children with equal names keep their hierarchy order. An
		// indexOrder outside 0 to childCount-1 throws.
		_trans			= _trans.OrderBy(t => t.name).ToArray();
		
		return _trans[indexOrder];
	}
	
	public static Transform[] GetChildsByName(this Transform trans)
	{
		Transform[] _trans 	= new Transform[trans.childCount];
		
		for(int i = 0; i < _trans.Length; i++)
		{
			_trans[i]	= trans.GetChild(i);
		}
		
		_trans			= _trans.OrderBy(t => t.name).ToArray();
		
		return _trans;
	}
	
	public static Transform GetChildByComponent(this Transform trans, string type, int indexOrder)
	{
		System.Collections.Generic.List<Transform> _components	= new System.Collections.Generic.List<Transform>();
		
		Transform[] _childs		=	trans.GetChildsByName();
		
		for(int i = 0; i < trans.childCount; i++)
		{
			// The UnityEngine.Object bool conversion treats a missing component as false, so only
			// children carrying the named type are kept.
			if(_childs[i].GetComponent(type))
			{
				_components.Add(_childs[i]);
			}
		}
		
		// The index counts matching children only; asking past the last match throws
		// ArgumentOutOfRangeException.
		return _components[indexOrder];
	}
	
	public static Transform[] GetChildsByComponent(this Transform trans, string type)
	{
		System.Collections.Generic.List<Transform> _components	= new System.Collections.Generic.List<Transform>();
		
		Transform[] _childs		=	trans.GetChildsByName();
		
		for(int i = 0; i < trans.childCount; i++)
		{
			if(_childs[i].GetComponent(type))
			{
				_components.Add(_childs[i]);
			}
		}
		
		Transform[] _finalChilds	= new Transform[_components.Count];
		
		for(int i = 0; i < _finalChilds.Length; i++)
		{
			_finalChilds[i]	= _components[i];
		}
		
		return _finalChilds;
	}
}
