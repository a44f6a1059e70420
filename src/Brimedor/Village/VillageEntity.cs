/*
 * Presents a village scene object whose data all comes from its VillageEntityRule: campaign,
 * building upgrade, shop type, sounds and name key, with empty, null or None defaults when no rule
 * is set. Create takes a settings object from PoolService keyed by the rule and wires its button
 * to OnClick. Destroy returns that object to the pool under the same rule, so the rule must be set
 * before Create and kept until Destroy. Subclasses register graphics with AddGraphics, which
 * Select, Deselect and ColorGraphics then act on.
 */
using System;
using System.Collections.Generic;
using Brimedor.Village.UI;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using UnityEngine.UI;
using Outline = UnityEngine.UI.Outline;

namespace Brimedor.Village
{
	public class VillageEntity : BehaviourExt
	{
		[NonSerialized]
		private VillageEntityRule villageEntityRule;

		[NonSerialized]
		private VillageEntitySettings settings;

		/// <summary>
		/// Filled by subclasses through AddGraphics; entries can become null once their objects are
		/// destroyed, so every loop below skips them.
		/// </summary>
		private readonly List<Graphic> graphics = new List<Graphic>();

		public VillageEntityRule VillageEntityRule
		{
			get { return villageEntityRule; }
			set { villageEntityRule = value; }
		}

		public string CampaignName
		{
			get { return (VillageEntityRule != null) ? VillageEntityRule.CampaignName : string.Empty; }
		}

		public CampaignRule CampaignRule
		{
			get
			{
				if (!IsCampaign)
				{
					return null;
				}

				// IsCampaignAvailable is true only when this lookup by CampaignName yields a
				// non-null rule.
				return Rules.Campaigns.TryGetValue(CampaignName);
			}
		}

		public UpgradeType UpgradeType
		{
			get
			{
				return (VillageEntityRule != null) ? VillageEntityRule.UpgradeType : UpgradeType.None;
			}
		}

		public string BuildingName
		{
			get { return (VillageEntityRule != null) ? VillageEntityRule.UpgradeName : string.Empty; }
		}

		public Upgrade Upgrade
		{
			get
			{
				if (!IsBuilding)
				{
					return null;
				}

				string name = BuildingName;
				if (string.IsNullOrEmpty(name))
				{
					Log.ErrorNullRef(Categories.VillageEntity, "buildingName");
					return null;
				}

				Upgrade upgrade = Upgrades.Instance.Upgrade(name);
				// A missing upgrade is logged but null is still returned, so UpgradeRule and
				// OnClick receive null.
				if (upgrade == null)
				{
					Log.Error(Categories.VillageEntity, ErrorCode.MissingBuilding, "No upgrade found for building '" + name + "'.");
				}

				return upgrade;
			}
		}

		public string UpgradedEntityName
		{
			get
			{
				if (!IsBuilding)
				{
					return null;
				}

				return UpgradeRule.UpgradedEntityName;
			}
		}

		/// <summary>
		/// Each access repeats the Upgrade lookup, including its error logging.
		/// </summary>
		public UpgradeRule UpgradeRule { get { return IsBuilding ? Upgrades.UpgradeRule(Upgrade) : null; } }

		public Transform HarvestNumberPoint
		{
			get { return (Settings != null) ? Settings.HarvestNumberPoint : null; }
		}

		public Transform StatusIconPoint
		{
			// StatusIconPoint, GroundPoint and ArrowPoint fall back to the entity's own Transform
			// without settings, whereas HarvestNumberPoint, UpgradeCompletePoint and GizmoSize
			// give null.
			get { return (Settings != null) ? Settings.StatusIconPoint : Transform; }
		}

		public RectTransform UpgradeCompletePoint
		{
			get { return (Settings != null) ? Settings.UpgradeCompletePoint : null; }
		}

		public Transform GroundPoint
		{
			get { return (Settings != null) ? Settings.GroundPoint : Transform; }
		}

		public Transform ArrowPoint
		{
			get { return (Settings != null) ? Settings.ArrowPoint : Transform; }
		}

		public RectTransform GizmoSize
		{
			get { return (Settings != null) ? Settings.GizmoSize : null; }
		}

		public bool IsBuilding
		{
			get { return (VillageEntityRule != null) && VillageEntityRule.IsBuilding; }
		}

		public bool IsCampaign
		{
			get { return (VillageEntityRule != null) && VillageEntityRule.IsCampaign; }
		}

		public String NameKey
		{
			get { return (VillageEntityRule != null) ? VillageEntityRule.NameLocalizationKey : null; }
		}

		public string SelectionSound
		{
			get { return (VillageEntityRule != null) ? VillageEntityRule.SelectionSound : null; }
		}

		public string ConstructionSiteSound
		{
			get { return (VillageEntityRule != null) ? VillageEntityRule.ConstructionSiteSound : null; }
		}

		public VillageEntityGizmo Gizmo { get; set; }

		public VillageEntitySettings Settings
		{
			get { return settings; }
			protected set { settings = value; }
		}

		public ShopType ShopType
		{
			get { return (VillageEntityRule != null) ? VillageEntityRule.ShopType : ShopType.None; }
		}

		public bool IsShop
		{
			get { return ShopType != ShopType.None; }
		}

		public bool IsLeague
		{
			get { return (VillageEntityRule != null) && VillageEntityRule.League; }
		}

		public bool IsCampaignAvailable
		{
			get { return CampaignRule != null; }
		}

		public TutorialElement TutorialElement
		{
			// Unlike the anchor points this has no null check, so Create must have run first.
			get { return settings.TutorialElement; }
		}

		public bool ComingSoon
		{
			get
			{
				// Precedence: the rule's own flag, then the campaign's first chapter, then the
				// building's upgrade rule.
				if (VillageEntityRule != null && VillageEntityRule.ComingSoon)
				{
					return true;
				}

				if (IsCampaign)
				{
					// Only the first chapter decides whether a campaign is coming soon; a campaign
					// without a rule is not.
					CampaignChapterRule rule = IsCampaignAvailable ? CampaignRule.Chapters[0] : null;
					return (rule != null && rule.ComingSoon);
				}
				if (IsBuilding)
				{
					return UpgradeRule.ComingSoon;
				}
				return false;
			}
		}

		public virtual void Create()
		{
			Settings = PoolService.Get(VillageEntityRule, Transform);
			// A pooled settings object may still hold a previous entity's listener; without
			// clearing it one click would reach several entities.
			Settings.Button.onClick.RemoveAllListeners();
			Settings.Button.onClick.AddListener(OnClick);
		}

		public virtual void Destroy()
		{
			// Unity's bool conversion is false for null or destroyed objects, so only a live
			// settings object goes back to the pool.
			if (Settings)
			{
				PoolService.Put(VillageEntityRule, Settings);
			}
			GameObject.Destroy(GameObject);
		}

		protected void AddGraphics(Graphic[] graphics)
		{
			this.graphics.AddRange(graphics);
		}

		protected void ClearGraphics()
		{
			graphics.Clear();
		}

		public void OnClick()
		{
			VillageEntityPanel.Instance.ClickEntity(this);
			string selectionSound = ConstructionSiteSound;
			// The construction-site sound plays only for a level-0 upgrade with a non-empty sound;
			// e.g. level 0 with a sound gives that sound, level 2 gives SelectionSound.
			if (Upgrade == null || Upgrade.Level > 0 || String.IsNullOrEmpty(selectionSound))
			{
				selectionSound = SelectionSound;
			}
			Sound.Instance.Play(selectionSound);
		}

		protected void ColorGraphics(Color color)
		{
			for (int i = 0; i < graphics.Count; i++)
			{
				Graphic graphic = graphics[i];
				if (graphic != null)
				{
					// Fades over 0.2 seconds, ignoring time scale and including alpha.
					graphic.CrossFadeColor(color, 0.2f, true, true);
				}
			}
		}

		public void Select()
		{
			for (int i = 0; i < graphics.Count; i++)
			{
				Graphic graphic = graphics[i];
				if (graphic != null)
				{
					// Each call adds another Outline, while Deselect removes one per graphic, so
					// only paired Select and Deselect calls leave none behind.
					var outline = graphic.gameObject.AddComponent<Outline>();
					outline.effectColor = Color.red;
					outline.effectDistance = new Vector2(6, 6);
				}
			}
		}

		public void Deselect()
		{
			for (int i = 0; i < graphics.Count; i++)
			{
				Graphic graphic = graphics[i];
				if (graphic != null)
				{
					GameObject.Destroy(graphic.gameObject.GetComponent<Outline>());
				}
			}
		}

		/// <summary>
		/// Empty hook that subclasses override.
		/// </summary>
		public virtual void HarvestEntity()
		{
		}
	}

	/// <summary>
	/// A concrete subclass lets the generic UnityEvent be serialized and shown in the inspector.
	/// </summary>
	public class VillageEntityEvent : UnityEngine.Events.UnityEvent<VillageEntity>
	{
	}
}
