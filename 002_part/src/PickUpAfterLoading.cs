/*
 * A component with no behavior beyond an empty Main method.
 */
using System;
using UnityEngine;

[Serializable()]
public class PickUpAfterLoading : MonoBehaviour
{

	public	virtual void  Main (){}
}
