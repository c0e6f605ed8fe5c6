/*
 * Looks up the Item component on the same GameObject once at Start; LateUpdate does nothing each
 * frame.
 */
using System;

using UnityScript.Lang;



using Generics = System.Collections.Generic;

using Boo.Lang.Runtime;

using UnityEngine;

[System.Serializable]
public partial class MeleeItemDurabilityController : MonoBehaviour
{
	public Item item;

	public virtual void Start()
	{
		item = (Item)GetComponent(typeof(Item));
	}

	public virtual void LateUpdate()
	{
	}
}
