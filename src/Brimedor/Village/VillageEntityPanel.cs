using System.Collections.Generic;
using Brimedor.Village.UI;
using TrollsModel.Rules;
using TrollsModel.TutorialRules;
using UnityEngine;

namespace Brimedor.Village
{
	/// <summary>
	/// Holds one VillageEntity per rule in Rules.VillageEntities, and which one is selected.
	/// </summary>
	public class VillageEntityPanel : Singleton<VillageEntityPanel>
	{
		private readonly List<VillageEntity> entities = new List<VillageEntity>();

		public VillageEntity Selected { get; private set; }

		protected override void Initialize()
		{
			foreach (VillageEntityRule rule in Rules.VillageEntities)
			{
				VillageEntity entity = new GameObject(rule.Name).AddComponent<VillageEntity>();
				entity.Transform.SetParent(Transform, false);
				entity.VillageEntityRule = rule;
				entity.Create();
				entities.Add(entity);
			}
		}

		public void ClickEntity(VillageEntity entity)
		{
			if (Selected != null)
			{
				Selected.Deselect();
			}
			Selected = entity;
			entity.Select();
		}

		public void SelectUpgrade(string buildingName, bool force)
		{
			SelectEntity(entities.FindFirstOrDefault(entity => entity.BuildingName == buildingName), force);
		}

		public void SelectCampaign(string campaignName, bool force)
		{
			SelectEntity(entities.FindFirstOrDefault(entity => entity.CampaignName == campaignName), force);
		}

		public void SelectVillageEntity(string entityName, bool force)
		{
			SelectEntity(entities.FindFirstOrDefault(entity => entity.name == entityName), force);
		}

		/// <summary>
		/// Shows the tutorial's arrow at the selected entity, with the step's text.
		/// </summary>
		public void ShowSelectedEntity(TutorialActionRule action, string textKey)
		{
			if (Selected != null)
			{
				VillageGizmoManager.Instance.ShowArrow(Selected.ArrowPoint, textKey);
			}
		}

		/// <summary>
		/// With force the camera scrolls to the entity as well.
		/// </summary>
		private void SelectEntity(VillageEntity entity, bool force)
		{
			if (entity == null)
			{
				return;
			}
			ClickEntity(entity);
			if (force)
			{
				VillageCameraPanel.Instance.ScrollTo(entity);
			}
		}
	}
}
