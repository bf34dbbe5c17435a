/*
 * Keeps a static set of MonoBehaviourBase instances and answers type queries against it. The set
 * is seeded lazily by one FindObjectsOfType scan, then kept current through Register and
 * DeRegister. GetObject narrows the GetObjects result to one item, and the camera root and origin
 * point are fetched through it once and cached until they test null.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.System.Bases;
using Assets.Scripts.System.Constants;
using Assets.Scripts.System.Extensions;
using Assets.Scripts.System.ThirdParty;
using JetBrains.Annotations;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Scripts.System.Concentrators
{
	[UsedImplicitly]
	public sealed class SceneObjectsConcentrator : Singleton<SceneObjectsConcentrator>
	{
		private static CamerasRoot camerasParent;
		private static GameObject originPoint;

		private static HashSet<MonoBehaviourBase> allMonoBehaviorBasesInternal;

		#region get generic objects

		public static tk2dCamera MainCamera
		{
			get { return CamerasParent.MainCamera; }
		}

		public static tk2dCamera GUICamera
		{
			get { return CamerasParent.GUICamera; }
		}

		public static CamerasRoot CamerasParent
		{
			// The first read of MainCamera or GUICamera also lands here and runs the lookup.
			get { return camerasParent.IsNull() ? camerasParent = GetObject<CamerasRoot>() : camerasParent; }
		}

		public static GameObject OriginPoint
		{
			get
			{
				// With no OriginPoint found, GetObject returns null and this line throws.
				return originPoint.IsNull() ? originPoint = GetObject<OriginPoint>().gameObject : originPoint;
			}
		}

		private static HashSet<MonoBehaviourBase> AllMonoBehaviorBases
		{
			get
			{
				return allMonoBehaviorBasesInternal ?? (allMonoBehaviorBasesInternal = new HashSet<MonoBehaviourBase>(FindObjectsOfType<MonoBehaviourBase>()));
			}
		}

		#endregion

		public static void Register(MonoBehaviourBase m)
		{
			AllMonoBehaviorBases.Add(m);
		}

		public static void DeRegister(MonoBehaviourBase m)
		{
			AllMonoBehaviorBases.Remove(m);
		}

		#region Get Objects

		public static List<T> GetEnabledObjects<T>() where T : MonoBehaviourBase
		{
			return GetObjects<T>().Where(t => t.enabled).ToList();
		}

		public static List<T> GetObjects<T>() where T : MonoBehaviourBase
		{
			// An object holding several registered MonoBehaviourBase components yields its T once
			// per component, so the list can hold the same component more than once.
			return AllMonoBehaviorBases.Select(t => t.GetComponent<T>()).Where(component => !component.IsNull()).ToList();
		}

		public static T GetObject<T>() where T : MonoBehaviourBase
		{
			var objects = GetObjects<T>();

			if (objects.Count == 0)
			{
				Debug.LogError("No objects of type found. Returning null. :(");
				return null;
			}

			if (objects.Count > 1)
			{
				Debug.LogWarning("more than one copy " + typeof (T) + " exists! Returning first found " + GetObjects<T>()[0].GetType());
			}

			// HashSet order is unspecified, so with several matches the returned one is not a
			// fixed choice.
			return GetObjects<T>()[0];
		}

		#endregion
	}
}
