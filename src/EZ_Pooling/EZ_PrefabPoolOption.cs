using System;
using UnityEngine;

namespace EZ_Pooling {
	/// <summary>
	/// Holds the pooling settings for one prefab. This file only declares the fields; nothing here
	/// reads them.
	/// </summary>
	[Serializable]
	public class EZ_PrefabPoolOption {
		public Transform prefabTransform;
		
		/// <summary>
		/// Number of instances of prefabTransform made up front.
		/// </summary>
		public int instancesToPreload=1; 
		public bool showDebugLog=false;
		
		public bool poolCanGrow=false;
		public bool cullDespawned=false;
		public bool enableHardLimit=false;
		public bool recycle=false;
		
		// This is just an editor display element. Not needed in normal usage 
		 
		public bool isPoolExpanded=true;
		
		// These are settings variables
		// Edit the properties in the Unity editor instead
		// Or assign them at runtime
		
		public int cullAbove= 10;
		public float cullDelay=2;
		public int cullAmount=1;
		public int hardLimit=10;
	}
}
