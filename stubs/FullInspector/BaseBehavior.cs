// Stand-in for FullInspector's MonoBehaviour base. Its Awake restores the inspector-serialized state; here the
// host sets the fields directly, so there is no state to restore.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace FullInspector
{
	public abstract class BaseBehavior : MonoBehaviour
	{
		protected virtual void Awake()
		{
		}
	}
}
