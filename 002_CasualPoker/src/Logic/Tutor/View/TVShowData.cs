/*
 * Plain description of one tutorial step, which TVMainView renders. It covers the blackout, lifted
 * objects, messages, pointer hint, balloons and a description line.
 */
using UnityEngine;

namespace CasualPoker.Logic.Tutor.View
{
	public class TVShowData
	{
		public enum EHintType
		{	
			None = 0,

			Simple,
			ApplyAbility,
		}

		public bool showBlackout;
		public HighlightedObject[] highlightedObjects;
		public string[] messages;
		public EHintType hintType;
		public Vector2 hintPos;
		public float hintRotation;
		public BalloonObject[] balloons;
		public string description;
		public float descPosY;



		public class HighlightedObject
		{
			public string objPath;
			public bool isClickable;

			public bool isHintObj;
			/// <summary>
			/// 1-based index of the balloon whose position is offset by this object; 0 means none.
			/// </summary>
			public int balloonIndexObj;

			private Transform _obj;

			public HighlightedObject()
			{

			}

			public HighlightedObject(Transform obj, bool isClickable)
			{
				_obj = obj;
				objPath = obj.gameObject.GetHierarchyPath();
				this.isClickable = isClickable;
			}

			/// <summary>
			/// Resolves the object by hierarchy path on first use and caches it. When nothing is
			/// found, it logs, returns null and tries again on the next call.
			/// </summary>
			public Transform GetObject()
			{
				if (_obj == null) {
					GameObject go = GameObject.Find(objPath);
					if (go == null) {
						Debug.LogError("[HighlightedObject] can't find GameObject: " + objPath);
						return null;
					}
					_obj = go.transform;
				}
				return _obj;
			}
		}

		public struct BalloonObject
		{
			public Vector2 pos;
			public string text;
			public bool isUpHint;
			public bool flipX;
		}
	}
}
