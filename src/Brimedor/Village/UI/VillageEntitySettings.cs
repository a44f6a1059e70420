/*
 * Components a village entity's prefab carries. VillageEntitySettings exposes its serialized
 * anchor transforms, tutorial element and button as read-only properties, except the button, which
 * can also be set. TutorialElement and VillageEntityGizmo are empty marker components.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Brimedor.Village.UI
{
	/// <summary>
	/// A village entity's prefab: its anchor points, tutorial element and button.
	/// </summary>
	public class VillageEntitySettings : MonoBehaviour
	{
		[SerializeField]
		private Transform harvestNumberPoint;
		[SerializeField]
		private Transform statusIconPoint;
		[SerializeField]
		private RectTransform upgradeCompletePoint;
		[SerializeField]
		private Transform groundPoint;
		/// <summary>
		/// These fields stay null unless the prefab fills them; a placeholder made by PoolService
		/// gets only its button.
		/// </summary>
		[SerializeField]
		private Transform arrowPoint;
		[SerializeField]
		private RectTransform gizmoSize;
		[SerializeField]
		private TutorialElement tutorialElement;
		[SerializeField]
		private Button button;

		public Transform HarvestNumberPoint { get { return harvestNumberPoint; } }
		public Transform StatusIconPoint { get { return statusIconPoint; } }
		public RectTransform UpgradeCompletePoint { get { return upgradeCompletePoint; } }
		public Transform GroundPoint { get { return groundPoint; } }
		public Transform ArrowPoint { get { return arrowPoint; } }
		public RectTransform GizmoSize { get { return gizmoSize; } }
		public TutorialElement TutorialElement { get { return tutorialElement; } }

		/// <summary>
		/// It has a setter because PoolService builds placeholders in code and assigns the Button
		/// it adds.
		/// </summary>
		public Button Button
		{
			get { return button; }
			set { button = value; }
		}
	}

	public class TutorialElement : MonoBehaviour
	{
	}

	public class VillageEntityGizmo : MonoBehaviour
	{
	}
}
